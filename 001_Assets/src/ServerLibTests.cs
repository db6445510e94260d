/*
 * runTests and the constructor have empty bodies, so calling them has no effect.
 */
namespace ServerLib {
    class ServerLibTest
    {
        public ServerLibTest()
        {
        }

		public static void runTests()
		{
		}
    }
}
