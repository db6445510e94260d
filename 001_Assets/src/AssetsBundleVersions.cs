using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Versions of the asset bundles, read from the bundle server's versions.meta (UrlRouter.resVersionURL):
// one bundle a line, its file name without ".unity3d" and its version separated by spaces or tabs.
public static class AssetsBundleVersions
{
	static Dictionary<string, int> versions = new Dictionary<string, int>();	// <file_name, version>
	static bool are_loaded = false;
	static Coroutine loading_coroutine = null;


	public static bool areLoaded()
	{
		return are_loaded;
	} // end areLoaded()


	// по окончании - SkyViewEventManager.assetBundleVersionsLoaded
	public static void loadAssetsVersions()
	{
		Dbg.log( "AssetsBundleVersions.loadAssetsVersions()", true );

		if ( loading_coroutine != null ) { return; }

		loading_coroutine = Managers.loaderManager().StartCoroutine( loadVersions( (URLClass)UrlRouter.resVersionURL ) );
	} // end loadAssetsVersions()


	public static int getAssetVersion( string file_name )
	{
		int version = 0;
		if ( !versions.TryGetValue( file_name, out version ) )
		{
			Dbg.logWarning( "AssetsBundleVersions.getAssetVersion( file_name {0} )   no version", file_name );
		}
		return version;
	} // end getAssetVersion()


	public static void disconnectAll()
	{
		if ( loading_coroutine != null )
		{
			Managers.loaderManager().StopCoroutine( loading_coroutine );
			loading_coroutine = null;
		}

		versions.Clear();
		are_loaded = false;
	} // end disconnectAll()


	// при ошибке пробует следующий сервер бандлов
	static IEnumerator loadVersions( URLClass url )
	{
		for ( ; ; )
		{
			Dbg.logFormat( "AssetsBundleVersions.loadVersions( url {0} )", url );

			using ( WWW www = new WWW( (string)url ) )
			{
				while ( !www.isDone )
				{
					yield return null;
				}

				if ( string.IsNullOrEmpty( www.error ) )
				{
					parseVersions( www.text );
					break;
				}

				Dbg.logWarning( "AssetsBundleVersions.loadVersions( url {0} )   error {1}", url, www.error );
			}

			url.switchServer();
		}

		loading_coroutine = null;
		are_loaded = true;
		SkyViewEventManager.assetBundleVersionsLoaded();
	} // end loadVersions()


	static void parseVersions( string text )
	{
		versions.Clear();

		foreach ( string line in text.Split( new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries ) )
		{
			string[] parts = line.Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
			if ( parts.Length != 2 )
			{
				Dbg.logWarning( "AssetsBundleVersions.parseVersions()   wrong line \"{0}\"", line );
				continue;
			}

			versions[parts[0]] = int.Parse( parts[1] );
		}

		Dbg.logFormat( "AssetsBundleVersions.parseVersions()   {0} versions", versions.Count );
	} // end parseVersions()

} // end class AssetsBundleVersions
