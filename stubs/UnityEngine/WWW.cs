// Stand-in for the Unity engine: WWW, a real HTTP GET (System.Net.Http) run on a background task. isDone turns
// true when it ends; a coroutine can poll isDone or yield the WWW itself (it is an enumerator that runs until done).
// An asset bundle's bytes cannot be read here: assetBundle gives a placeholder bundle named after the URL's file.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IEnumerator, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string m_url;
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		readonly object m_lock = new object();
		byte[] m_bytes;
		string m_text;
		string m_error;
		long m_received;
		long m_length = -1;
		volatile bool m_done;
		AssetBundle m_asset_bundle;
		// the version a bundle download is cached under (LoadFromCacheOrDownload), else null
		readonly int? m_cache_version;

		public WWW(string url) : this(url, null) { }

		WWW(string url, int? cache_version)
		{
			m_url = url;
			m_cache_version = cache_version;
			Task.Run(() => download());
		}

		// The bundle is downloaded each time; once it has come in whole, its version counts as cached (Caching).
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, version);
		}

		public bool isDone { get { return m_done; } }

		// null while running and after a success; the failure (e.g. "404 Not Found") otherwise.
		public string error { get { lock (m_lock) return m_error; } }

		public string text
		{
			get
			{
				lock (m_lock)
				{
					if (m_text == null && m_bytes != null)
					{
						using (StreamReader reader = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
							m_text = reader.ReadToEnd();
					}
					return m_text ?? "";
				}
			}
		}

		// From 0 to 1 as the body comes in (0 until its length is known).
		public float progress
		{
			get
			{
				if (m_done)
					return 1f;
				lock (m_lock)
					return m_length > 0 ? Mathf.Clamp01((float)m_received / m_length) : 0f;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_done || error != null)
					return null;
				lock (m_lock)
				{
					if (m_asset_bundle == null)
						m_asset_bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(new Uri(m_url).AbsolutePath) };
					return m_asset_bundle;
				}
			}
		}

		async Task download()
		{
			try
			{
				using (HttpResponseMessage response = await s_client.GetAsync(m_url, HttpCompletionOption.ResponseHeadersRead, m_cancel.Token).ConfigureAwait(false))
				{
					lock (m_lock)
						m_length = response.Content.Headers.ContentLength ?? -1;
					MemoryStream body = new MemoryStream();
					using (Stream stream = await response.Content.ReadAsStreamAsync(m_cancel.Token).ConfigureAwait(false))
					{
						byte[] buffer = new byte[81920];
						int read;
						while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, m_cancel.Token).ConfigureAwait(false)) > 0)
						{
							body.Write(buffer, 0, read);
							lock (m_lock)
								m_received += read;
						}
					}
					lock (m_lock)
					{
						m_bytes = body.ToArray();
						if (!response.IsSuccessStatusCode)
							m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
						else if (m_cache_version.HasValue)
							Caching.add(m_url, m_cache_version.Value);
					}
				}
			}
			catch (OperationCanceledException)
			{
				lock (m_lock)
					m_error = "Aborted";
			}
			catch (Exception e)
			{
				lock (m_lock)
					m_error = e.Message;
			}
			finally
			{
				m_done = true;
			}
		}

		// Stops the request if it is still running.
		public void Dispose()
		{
			if (!m_done)
				m_cancel.Cancel();
		}

		// As an enumerator (what a coroutine yielding it steps): keeps going until the request ends.
		object IEnumerator.Current { get { return null; } }
		bool IEnumerator.MoveNext() { return !m_done; }
		void IEnumerator.Reset() { }
	}
}
