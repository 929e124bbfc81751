/*
 * Static helpers around WebClient for downloading data or text and for posting form values. Every
 * request uses a no-cache, no-store policy and sends a user agent built from DataStore's version,
 * build and machine ID. The synchronous methods catch every exception and hand it back through an
 * out parameter while returning null. The asynchronous methods attach the caller's handlers and
 * return at once, and results arrive only through those handlers.
 */
using System;
using System.Web;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net.Cache;

namespace SeatingArrangement
{
    public class DataExchange
    {
        /// <summary>
        /// Shared by every request, so no response is read from or written to the local cache.
        /// </summary>
        private static RequestCachePolicy cachePolicyNoCache = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
        /// <summary>
        /// Built once, when the class is first used, from DataStore values.
        /// </summary>
        private static string UserAgent = String.Format("GalteTor {0}.{1} / {2}", DataStore.Version, DataStore.Build, DataStore.MachineID);

        /// <summary>
        /// On failure, data stays null and the exception is returned instead of thrown.
        /// </summary>
        public static byte[] DownloadData(string url, out Exception exception)
        {
            byte[] data = null;
            exception = null;

            try
            {
                using (WebClient client = new WebClient())
                {
                    client.CachePolicy = cachePolicyNoCache;
                    client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
                    data = client.DownloadData(url);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            return data;
        }

        /// <summary>
        /// Drops the exception, so the caller sees only a null result on failure.
        /// </summary>
        public static byte[] DownloadData(string url)
        {
            Exception ex;
            return DownloadData(url, out ex);
        }

        /// <summary>
        /// The client is not disposed here; progress and completion are reported only through the
        /// supplied handlers, and a malformed url throws from new Uri before any request starts.
        /// </summary>
        public static void DownloadDataAsync(string url, DownloadProgressChangedEventHandler progressChangedEventHandler, DownloadDataCompletedEventHandler downloadDataCompletedEventHandler)
        {
            WebClient client = new WebClient();
            client.CachePolicy = cachePolicyNoCache;
            client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
            client.Encoding = new UTF8Encoding();
            Uri uri = new Uri(url);
            client.DownloadProgressChanged += progressChangedEventHandler;
            client.DownloadDataCompleted += downloadDataCompletedEventHandler;
            client.DownloadDataAsync(uri);
        }

        /// <summary>
        /// Posts the values as a form body and decodes the reply as UTF-8; ActivateSoftware checks
        /// the out exception and an empty result before parsing the reply.
        /// </summary>
        public static string UploadValues(string url, NameValueCollection values, out Exception exception)
        {
            string response = null;

            exception = null;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.CachePolicy = cachePolicyNoCache;
                    client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
                    byte[] data = client.UploadValues(url, values);
                    response = Encoding.UTF8.GetString(data);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            return response;
        }

        public static string DownloadText(string url, out Exception exception)
        {
            string value = null;

            exception = null;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.CachePolicy = cachePolicyNoCache;
                    client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
                    client.Encoding = new UTF8Encoding();
                    value = client.DownloadString(url);
                    // Trims surrounding whitespace, so a reply of " 1.2\r\n" is returned as "1.2".
                    value = value.Trim();
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            return value;
        }

        /// <summary>
        /// Like the data overload, this returns null on failure and drops the exception.
        /// </summary>
        public static string DownloadText(string url)
        {
            Exception ex;
            return DownloadText(url, out ex);
        }

        [Obsolete("use the DownloadData method instead to avoid permission based exceptions on Windows Vista")]
        public static void DownloadFileAsync(string url, DownloadProgressChangedEventHandler progressChangedEventHandler, AsyncCompletedEventHandler asyncCompletedEventHandler, string destinationPath)
        {
            WebClient client = new WebClient();
            client.CachePolicy = cachePolicyNoCache;
            client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
            client.Encoding = new UTF8Encoding();
            Uri uri = new Uri(url);
            client.DownloadProgressChanged += progressChangedEventHandler;
            client.DownloadFileCompleted += asyncCompletedEventHandler;
            client.DownloadFileAsync(uri, destinationPath);
        }

        /// <summary>
        /// Fires stringCompletedEventHandler with the decoded text; like the other async methods,
        /// it starts the request and returns.
        /// </summary>
        public static void DownloadTextAsync(string url, DownloadProgressChangedEventHandler progressChangedEventHandler, DownloadStringCompletedEventHandler stringCompletedEventHandler)
        {
            WebClient client = new WebClient();
            client.CachePolicy = cachePolicyNoCache;
            client.Headers[HttpRequestHeader.UserAgent] = UserAgent;
            client.Encoding = new UTF8Encoding();
            Uri uri = new Uri(url);
            client.DownloadProgressChanged += progressChangedEventHandler;
            client.DownloadStringCompleted += stringCompletedEventHandler;
            client.DownloadStringAsync(uri);
        }
    }
}
