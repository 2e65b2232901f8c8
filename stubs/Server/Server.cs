// Stand-in for the game's promo and push server: on 127.0.0.1 and the port given, it answers the
// promo settings and image, and prints the push registrations and feedback it receives.
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class GameServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
				Answer(listener.GetContext());
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath, file = null;
		if (request.HttpMethod == "GET" && path == "/games/init")
			file = "init.json";
		else if (request.HttpMethod == "GET" && path.EndsWith(".png"))
			file = "promo.png";
		else if (request.HttpMethod == "POST" && (path == "/android_devices/add" || path == "/feedback"))
			Console.WriteLine("[server] " + path + " received " + new StreamReader(request.InputStream).ReadToEnd());
		else
			context.Response.StatusCode = 404;
		if (file != null)
		{
			byte[] body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, file));
			context.Response.OutputStream.Write(body, 0, body.Length);
		}
		context.Response.Close();
	}
}
