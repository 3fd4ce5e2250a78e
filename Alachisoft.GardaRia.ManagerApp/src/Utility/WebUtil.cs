/*
 * Builds form-encoded bodies from dictionaries and POSTs them, returning the response body as
 * text.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Net;
using System.IO;
using System.Text;
using System.Web;


namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	class WebUtil
	{
		public static string MakeWebParameters(IDictionary param)
		{
			// A null or empty dictionary yields an empty string. Pairs follow the dictionary's
			// enumeration order, which a Hashtable does not fix. For {runCount=3, email="a b"} one
			// result is "runCount=3&email=a+b", and a null value gives "key=".
			if (param == null || param.Count < 1) return string.Empty;

			StringBuilder sb = new StringBuilder(1024);
			IDictionaryEnumerator ide = param.GetEnumerator();

			int count = 0;
			while(ide.MoveNext())
			{
				if (count > 0) sb.Append('&');

				string sKey = HttpUtility.UrlEncode(ide.Key.ToString());
				string sValue = string.Empty;
				
				if (ide.Value != null) 
					sValue = HttpUtility.UrlEncode(ide.Value.ToString());
				
				sb.Append(sKey).Append("=").Append(sValue);
				count++;
			}
			return sb.ToString();
		}

        /// <summary>
        /// The body is UTF-8 encoded and written only when it is not empty. Network or HTTP errors
        /// propagate to the caller.
        /// </summary>
        public static string CallHttpUrl(string url, IDictionary param)
		{
			Assembly ass = Assembly.GetExecutingAssembly();
			try
			{
				string PostData = MakeWebParameters(param);
				byte[] TempBytes = System.Text.Encoding.UTF8.GetBytes(PostData);


                HttpWebRequest HttpNew = (HttpWebRequest)WebRequest.Create(url);
				HttpNew.Method = "POST";
				HttpNew.ContentType = "application/x-www-form-urlencoded";
				HttpNew.ContentLength = TempBytes.Length;

				if (TempBytes.Length > 0)
				{
					using (Stream OutStreams = HttpNew.GetRequestStream())
					{
						OutStreams.Write(TempBytes, 0, TempBytes.Length);
						OutStreams.Close();
					}
				}
				
				// The whole response is read before the response and the reader are disposed.
				using (HttpWebResponse HttpWResp = (HttpWebResponse)HttpNew.GetResponse())
				using (StreamReader TempStreamRead = new StreamReader(HttpWResp.GetResponseStream()))
				{
					string HTML = TempStreamRead.ReadToEnd();
					return HTML;
				}
			}
			catch (Exception)
			{throw;
			}
		}

	}
}
