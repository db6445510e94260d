// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. Social.Active is the social platform in
// use; by default a local one whose user is not signed in and cannot sign in (a sign-in plug-in sets another).
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public class LocalUser : ILocalUser
	{
		public string userName { get { return ""; } }
		public string id { get { return ""; } }
		public bool authenticated { get { return false; } }
	}

	public class Local : ISocialPlatform
	{
		readonly LocalUser m_local_user = new LocalUser();

		public ILocalUser localUser { get { return m_local_user; } }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_active;

		public static ISocialPlatform Active
		{
			get
			{
				if (s_active == null)
					s_active = new Local();
				return s_active;
			}
			set { s_active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}
