// Stand-in for the game's sign-in/licence server, always refusing: starts SignInServer on 127.0.0.1 at
// the port given as the first argument (default 8089) and runs until killed.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
		new SignInServer().Start(port);
		Console.WriteLine("Sign-in stand-in refusing every login on http://127.0.0.1:" + port + "/gamelogin.php");
		Thread.Sleep(Timeout.Infinite);
	}
}
