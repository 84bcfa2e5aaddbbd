// Stand-in for the Unity engine's web requests: a real HTTP POST of the form with HttpClient, which follows http_proxy.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string name, string value)
		{
			fields.Add(new KeyValuePair<string, string>(name, value));
		}
	}

	public class WWW
	{
		public Task request;

		public WWW(string url, WWWForm form)
		{
			request = new HttpClient().PostAsync(url, new FormUrlEncodedContent(form.fields));
		}

		// Once the request ends, whether or not the server answered.
		public bool isDone { get { return request.IsCompleted; } }
	}
}
