// Stand-in for the Unity engine: WWW, a real HTTP GET done at once (HttpClient, so http_proxy applies).
using System;
using System.Net.Http;
using System.Net.Sockets;

namespace UnityEngine
{
	public class WWW
	{
		public string error;

		public WWW (string _url)
		{
			string result;
			try {
				// Blocks until the response or the 5 s timeout; Unity's WWW returns at once and
				// finishes later.
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (5) })
				using (HttpResponseMessage response = client.GetAsync (_url).GetAwaiter ().GetResult ()) {
					result = ((int)response.StatusCode).ToString ();
					if (!response.IsSuccessStatusCode) {
						error = result + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = isNameResolutionError (e) ? "Could not resolve host " + new Uri (_url).Host + " (Could not contact DNS servers)" : e.Message;
				result = error;
			}
			Host.print ("[http] GET " + _url + " -> " + result);
		}

		private static bool isNameResolutionError (Exception _e)
		{
			if (_e is HttpRequestException http && http.HttpRequestError == HttpRequestError.NameResolutionError) {
				return true;
			}
			SocketError code = (_e.InnerException as SocketException)?.SocketErrorCode ?? SocketError.Success;
			return code == SocketError.HostNotFound || code == SocketError.TryAgain || code == SocketError.NoData;
		}
	}
}
