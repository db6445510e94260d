/*
 * Sends fire-and-forget analytics events as HTTP POST requests that carry all their data in the
 * query string, and sends nothing on the dev test server. The request runs on a thread-pool
 * thread, so the caller never waits, and any failure is only logged.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Threading;

public static class MyStatistics {
    private static string STATISTICS_URL			= "http://203.0.113.10/stat/query.php";
    private static string APP_ID_STATISTICS			= "1";

    public static void trackEvent( StatisticsId statistics_id, string value1 = null, string value2 = null ) {

        if( ServerConst.isCurServerDevTest() ) {
            return;
        }

        Dbg.logFormat( "MyStatistics.trackEvent( statistics_id {0}  value1 {1}  value2 {2}", statistics_id, value1, value2 );

        // Stays 0 when no viewer is loaded yet.
        ulong uid = 0;

        if( GlobalCache.p_viewer == null ) {
        }
        else {
            uid = GlobalCache.p_viewer.uid.uid;
        }

        StringBuilder builder = new StringBuilder();
        builder.Append( ServerConst.hostFromSetting( STATISTICS_URL ) );
        builder.Append( "?" );
        builder.Append( "app_id=" );
        builder.Append( APP_ID_STATISTICS );
        builder.Append( "&user_id=" );
        builder.Append( uid );
        builder.Append( "&act=" );
        // Appending the enum writes its name, not its number.
        builder.Append( statistics_id );

        // value1 is sent as "value" and value2 as "value1"; each is added only when it is not
        // null.
        if( value1 != null ) {
            builder.Append( "&value=" );
            builder.Append( value1 );
        }

        if( value2 != null ) {
            builder.Append( "&value1=" );
            builder.Append( value2 );
        }

        ThreadPool.QueueUserWorkItem( state => {
            try {
                HttpWebRequest web_request  = (HttpWebRequest)WebRequest.Create( builder.ToString() );
                web_request.Method	        = "POST";

                HttpWebResponse web_response = (HttpWebResponse)web_request.GetResponse();
                // The response body is not read; closing the response releases the connection.
                web_response.Close();
            }
            catch( System.Exception e ) {
                Dbg.logWarning( "MyStatistics.trackEvent( statistics_id {0} )  url {1}  exeption {2} ", statistics_id, STATISTICS_URL, e );
            }
        } );
    }
}
