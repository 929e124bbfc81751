/*
 * Sends form fields to a URL over HTTP and returns the response body as text. Process url-encodes
 * FormFields into one string, sends it as the query of a GET or the body of a POST, and reads the
 * reply as UTF-8. When the request fails, it returns an HTML fragment holding a status or message
 * plus the exception text instead of throwing.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace SeatingArrangement
{
	public class HttpRequest
	{
		#region Constructors
		public HttpRequest(String url, NameValueCollection dataValues, HttpMethodType method)
		{
			this.url = url;
			// A null argument keeps the empty collection from the field initializer, so Process
			// can still iterate.
			if (dataValues != null)
				this.dataValues = dataValues;
			this.method = method;
		}

		public HttpRequest(String url) : this(url, null, HttpMethodType.Get)
		{ }
		#endregion

		#region Properties

		public NameValueCollection FormFields
		{
			get { return dataValues; }
			set { dataValues = value; }
		}

		public HttpWebResponse Response
		{
			get { return response; }
		}

		public HttpMethodType Type
		{
			get { return method; }
			set { method = value; }
		}

		public String Url
		{
			get { return url; }
			set { url = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Passed by ref so a null builder can be replaced. Only the value is encoded: key q with
		/// value "a b" appends q=a+b, preceded by &amp; unless it is the first pair.
		/// </summary>
		private void encodeAndAddItem(ref StringBuilder paramString, String key, String value)
		{
            if (paramString == null)
            {
				paramString = new StringBuilder();
			}

			if (paramString.Length != 0)
			{
				paramString.Append("&");
			}
			paramString.Append(key);
			paramString.Append("=");
			paramString.Append(HttpUtility.UrlEncode(value));
		}
		#endregion

		#region Public Methods
		public String Process()
		{
			String strResults = "";

			// First get the FormFields and urlencode them into a string
			StringBuilder paramString =	new StringBuilder();
			// Runs before the try block, so an exception here, such as one from a null FormFields,
			// reaches the caller.
			for (int i = 0; i < dataValues.Count; i++)
			{
				encodeAndAddItem(ref paramString,
									dataValues.GetKey(i), // key
									dataValues[i]);		  // value
			}

			String MessageString = paramString.ToString();

			HttpWebRequest r = null;
			// Cleared so that a response from an earlier call cannot appear in this call's error
			// text.
			response = null;

			try
			{
				if (method == HttpMethodType.Post)
				{
					// Create POST data and convert it to a byte array.
					Uri uri = new Uri(url);
					r = (HttpWebRequest)WebRequest.Create(uri);
					r.Method = "POST";
					r.ContentType = "application/x-www-form-urlencoded";
					// Length is counted in characters; it matches the UTF-8 byte count written
					// below only while the message is ASCII.
					r.ContentLength = MessageString.Length;

					using (Stream postStream = r.GetRequestStream())
					{
						UTF8Encoding encoding = new UTF8Encoding();
						byte[] postBytes = encoding.GetBytes(MessageString);

						postStream.Write(postBytes, 0, postBytes.Length);
					}
				}
				else
				{
					// The '?' is added even when there are no fields, giving url + "?".
					Uri uri = new Uri(url + '?' + MessageString);
					r = (HttpWebRequest)WebRequest.Create(uri);
					r.Method = "GET";
				}

				response = (HttpWebResponse)r.GetResponse();
				using (Stream responseStream = response.GetResponseStream())
				{
					using (StreamReader responseReader = new StreamReader(responseStream, System.Text.Encoding.UTF8))
					{
						strResults = responseReader.ReadToEnd();
					}
				}
			}
			catch (Exception ex)
			{
				// GetResponse throws WebException for error statuses before response is assigned.
				// Response is therefore non-null here only if reading the body failed; otherwise
				// the text comes from the exception.
				strResults = string.Format("<h3>{0}</h3>\r\n<p>\t{1}",
					response != null ? ((int)response.StatusCode).ToString() + " " + response.StatusCode : ex.Message,
					ex.ToString());
			}
			return strResults;
		}
		#endregion

		#region Private Fields
		private String url = "";
		private NameValueCollection dataValues = new NameValueCollection();
		private HttpMethodType method;
		private HttpWebResponse response = null;
		#endregion

		#region Enums
		public enum HttpMethodType
		{
			Get = 0,
			Post = 1
		}
		#endregion
	}
}
