// Stand-in for the game's sign-in/licence server (gamelogin.php): it always refuses. Every request to
// /gamelogin.php gets the protocol's refusal, "<pad>,1223,-1,<message>,1223" (1223 is the sentinel, -1
// means refused, the message is what Login shows), as Base64 of its UTF-8 bytes, reversed: the way
// Login.CheckUsername decodes a reply. It never answers with a subscription. The login token is not read.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class SignInServer
{
	public const string RefusalMessage = "Invalid user name or password";

	private HttpListener listener;

	public void Start(int port)
	{
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	private async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			byte[] body = new byte[0];
			if (context.Request.Url.AbsolutePath == "/gamelogin.php")
				body = Encoding.ASCII.GetBytes(Refusal());
			else
				context.Response.StatusCode = 404;
			context.Response.ContentType = "text/plain";
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	private static string Refusal()
	{
		char[] token = Convert.ToBase64String(Encoding.UTF8.GetBytes("0,1223,-1," + RefusalMessage + ",1223")).ToCharArray();
		Array.Reverse(token);
		return new string(token);
	}
}
