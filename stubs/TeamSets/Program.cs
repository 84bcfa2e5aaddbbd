// Stand-in for the game's team-sets server: takes the share POST and saves the team set as FOLDER/NAME.xml.
// dotnet run --project stubs/TeamSets -- PORT FOLDER; the game reaches it with http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Web;

public class Program
{
	public static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + args[0] + "/");
		listener.Start();
		Directory.CreateDirectory(args[1]);
		while (true)
		{
			HttpListenerContext c = listener.GetContext();
			var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
			File.WriteAllText(Path.Combine(args[1], form["name"] + ".xml"), form["data"]);
			Console.WriteLine("team set " + form["name"] + " by " + form["nickname"] + ": " + System.Text.Encoding.UTF8.GetByteCount(form["data"]) + " bytes");
			c.Response.Close();
		}
	}
}
