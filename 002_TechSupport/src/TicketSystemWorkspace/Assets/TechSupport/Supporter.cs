/*
 * Server reply to a login check; its ID key fills id.
 */
using Newtonsoft.Json;

namespace DORDAVIO.TechSupport{
    public class Supporter{
		[ JsonProperty( "ID" ) ]
        public ulong id;
    }
}
