/*
 * Tests the internet check and the database POST against real local HTTP endpoints. Serve starts a
 * one-shot loopback server that reads a whole request, answers with a given status and body, and
 * returns what it received. FreePort yields a port with nothing listening, for the failure cases.
 * Check routes the internet check through a proxy at such a port by replacing
 * WebRequest.DefaultWebProxy, which the test puts back in finally. Post aims
 * Script_DatabaseHandler at the server and steps frames until tempText is set.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class NetworkTests : SceneTest
{
	const string Page = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\"><head></head></html>";

	/// <summary>Answers one request on loopback with that status and body, and hands back what it was sent.</summary>
	static (int, Task<string>) Serve(int status, string body)
	{
		// Port 0 lets the system pick a free port, read back later from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task<string> request = Task.Run(() =>
		{
			using TcpClient client = listener.AcceptTcpClient();
			// Listening stops after the first connection, so only one request is ever answered.
			listener.Stop();
			NetworkStream stream = client.GetStream();
			string text = "";
			byte[] buffer = new byte[4096];
			// Reads until the headers end, then until the text past the blank line is as long as
			// Content-Length; a body of masterCommand=7 needs 15 characters after the CRLF CRLF.
			while (!text.Contains("\r\n\r\n") || text.Length - text.IndexOf("\r\n\r\n") - 4 < ContentLength(text))
				text += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
			// Content-Length is body.Length, which equals the byte count for the ASCII bodies
			// these tests send.
			byte[] answer = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} Status\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n{body}");
			stream.Write(answer, 0, answer.Length);
			return text;
		});
		return (((IPEndPoint)listener.LocalEndpoint).Port, request);
	}

	static int ContentLength(string head)
	{
		Match m = Regex.Match(head, @"Content-Length: (\d+)", RegexOptions.IgnoreCase);
		// With no Content-Length header the result is 0, so a request without a body ends at the
		// blank line.
		return m.Success ? int.Parse(m.Groups[1].Value) : 0;
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static bool Check(int port)
	{
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
		return Script_CheckInternet.beginCheck();
	}

	[Fact]
	public async Task InternetCheckIsTrueOnlyForA2xxPageMarkedInItsFirst80Characters()
	{
		IWebProxy saved = WebRequest.DefaultWebProxy;
		try
		{
			(int port, Task<string> request) = Serve(200, Page);
			Assert.True(Check(port));
			Assert.StartsWith("GET http://", await request);
			// The marker is present but lies past the first 80 characters, so the check is false.
			Assert.False(Check(Serve(200, "<!doctype html><html lang=\"en\"><head><title>a page of more than eighty characters</title></head> schema.org/WebPage").Item1));
			Assert.False(Check(Serve(503, Page).Item1));
			Assert.False(Check(FreePort()));
		}
		finally
		{
			WebRequest.DefaultWebProxy = saved;
		}
	}

	static string Post(int port, int command)
	{
		Script_DatabaseHandler.serverURL = $"http://127.0.0.1:{port}/";
		Script_DatabaseHandler.tempText = null;
		UnityEngine.GameObject.Find("Manager").GetComponent<S02_StartManager>().StartCoroutine(Script_DatabaseHandler.databaseInteraction(command));
		// Up to 500 rounds of a 10 ms real sleep plus 0.02 seconds of frames let the HTTP task
		// finish; a null result means no reply came.
		for (int i = 0; i < 500 && Script_DatabaseHandler.tempText == null; i++)
		{
			Thread.Sleep(10);
			Run("wait 0.02");
		}
		return Script_DatabaseHandler.tempText;
	}

	[Fact]
	public async Task EventServerReplyReachesTempTextAndAFailureGivesError()
	{
		Open("Scene02Menu");
		(int port, Task<string> request) = Serve(200, "halloween on");
		Assert.Equal("halloween on", Post(port, 7));
		string sent = await request;
		Assert.StartsWith("POST /", sent);
		Assert.EndsWith("\r\n\r\nmasterCommand=7", sent);
		// A 500 answer and a port with no listener both leave tempText as "Error".
		Assert.Equal("Error", Post(Serve(500, "down").Item1, 1));
		Assert.Equal("Error", Post(FreePort(), 1));
	}
}
