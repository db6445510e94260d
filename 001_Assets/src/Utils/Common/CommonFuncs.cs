using System.Security.Cryptography;
using System.Text;

public static class CommonFuncs
{

	// 64-битный хэш строки (идентификатора устройства или игрока) вместе с соц. сетью, одинаковый на всех устройствах (SHA-256);
	// second_hash - второй, независимый от первого хэш того же идентификатора (им сервер проверяет первый)
	public static ulong ulongHashFromString( string str, SocialNetworkType social_network, bool second_hash = false )
	{
		byte[] str_bytes = Encoding.UTF8.GetBytes( string.Format( "{0}:{1}", (byte)social_network, str ) );

		using ( SHA256 sha = SHA256.Create() )
		{
			byte[] hash = sha.ComputeHash( str_bytes );
			if ( second_hash )
			{
				hash = sha.ComputeHash( hash );
			}
			ulong res = 0;
			for ( int i = 7; i >= 0; --i )
			{
				res = (res << 8) | hash[i];
			}
			return res;
		}
	} // end ulongHashFromString()


	public static ulong ulongPlusInt( ulong value, int add )
	{
		return unchecked( add >= 0 ? value + (ulong)add : value - (ulong)(-(long)add) );
	} // end ulongPlusInt()


	public static int ulongToInt( ulong value )
	{
		return value > int.MaxValue ? int.MaxValue : (int)value;
	} // end ulongToInt()


	public static byte intToByte( int value )
	{
		return (byte)value;
	} // end intToByte()


	public static void Swap<T>( ref T a, ref T b )
	{
		T tmp = a;
		a = b;
		b = tmp;
	} // end Swap()

} // end class CommonFuncs
