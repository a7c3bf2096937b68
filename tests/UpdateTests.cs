// Job 10: the update check and download, against a small HTTP server on 127.0.0.1 reached as the
// proxy, so the address in the code is never called.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets its own listener on a free loopback port, set as the default HTTP proxy, and a
/// temporary HOME with a Desktop folder. Dispose restores the old proxy and HOME and deletes that
/// folder.
/// </summary>
public class UpdateTests : IDisposable
{
	readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
	readonly IWebProxy m_OldProxy = HttpClient.DefaultProxy;
	readonly string m_OldHome = Environment.GetEnvironmentVariable("HOME");
	readonly string m_Home = Path.Combine(Path.GetTempPath(), "update-test-" + Guid.NewGuid().ToString("N"));
	static readonly byte[] s_Installer = Encoding.ASCII.GetBytes("installer bytes");
	/// <summary>
	/// Start writes this on the test thread, and the server thread reads it for each version
	/// request.
	/// </summary>
	string m_sVersion;

	public UpdateTests()
	{
		m_Listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port);
		Directory.CreateDirectory(Path.Combine(m_Home, "Desktop"));
		Environment.SetEnvironmentVariable("HOME", m_Home);
	}

	public void Dispose()
	{
		m_Listener.Stop();
		HttpClient.DefaultProxy = m_OldProxy;
		Environment.SetEnvironmentVariable("HOME", m_OldHome);
		Directory.Delete(m_Home, true);
	}

	/// <summary>
	/// The server answers one request per connection from its first line only, with Connection:
	/// close. It sends the version text for _Updates.txt, the installer bytes for /Setup.exe, and
	/// an empty 404 for anything else.
	/// </summary>
	void Serve()
	{
		try
		{
			while (true)
			{
				using (TcpClient client = m_Listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					string request = new StreamReader(stream).ReadLine();
					byte[] body = request.Contains("_Updates.txt") ? Encoding.ASCII.GetBytes(m_sVersion) : request.Contains("/Setup.exe") ? s_Installer : null;
					string head = body == null ? "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n" : "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\n";
					byte[] headBytes = Encoding.ASCII.GetBytes(head + "Connection: close\r\n\r\n");
					stream.Write(headBytes, 0, headBytes.Length);
					if (body != null) stream.Write(body, 0, body.Length);
				}
			}
		}
		catch (Exception)
		{
			// The listener stopped: the test is over.
		}
	}

	void Start(string version)
	{
		// The version text is set before Play.Menu so the menu's check finds it. Its WindowsSize
		// and WindowsType lines give the size label asserted below.
		m_sVersion = "Version: " + version + "\nWindows: http://updates.example/files/Setup.exe\nMac: http://updates.example/files/Setup.dmg\n"
			+ "WindowsSize: 120\nMacSize: 110\nWindowsType: .exe\nMacType: .dmg\n";
		Play.Menu();
	}

	[Fact]
	public void Update_NewerVersionShowsTheUpdater_DownloadSavesTheFile()
	{
		Start("1.5");
		Play.Until(() => Scenes.Any("UIGameUpdater").active);
		Assert.False(Scenes.Any("UIMainMenu").active);
		Assert.Equal("For Windows: ~120 mb .exe download", Play.Label("FileSizeLabel").text);
		Play.Send("ViewPatchNotes");
		Assert.EndsWith("PatchNotes.txt", Application.openedURL);

		Play.Send("DownloadUpdateClicked");
		Assert.True(Scenes.Any("DlProgressLabel2").active);
		Assert.False(Scenes.Any("DownloadButton").active);
		// The test waits for exactly one file ending in Update.exe under HOME. One more frame lets
		// the progress label reach 100.00%.
		Play.Until(() => Directory.GetFiles(m_Home, "*Update.exe", SearchOption.AllDirectories).Length == 1);
		Play.Frames(1);
		Assert.Equal("100.00%", Play.Label("DlProgressLabel2").text);
		Assert.Equal(s_Installer, File.ReadAllBytes(Directory.GetFiles(m_Home, "*Update.exe", SearchOption.AllDirectories)[0]));
		// Starting the installer needs Windows: the run ends at the saved file with a printed error.
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void Update_DontUpdateReturnsToTheMenu_AndTheUpdaterComesBackBeforeSigningIn()
	{
		Start("2.0");
		Play.Until(() => Scenes.Any("UIGameUpdater").active);
		Play.Send("DontUpdateClicked");
		Assert.True(Scenes.Any("UIMainMenu").active && Scenes.Any("BeforeUser").active);
		Assert.False(Scenes.Any("UIGameUpdater").active);
		// After declining, asking to sign in shows the updater again.
		Play.Send("Before_LoginClicked");
		Assert.True(Scenes.Any("UIGameUpdater").active);
	}

	[Fact]
	public void Update_OlderVersionLeavesTheMenu()
	{
		Start("1.1");
		// Waiting for g_fVersionNumber to read 1.1 shows that the served version was read before
		// the updater is checked as hidden.
		Play.Until(() => MainMenuScript.g_fVersionNumber == 1.1f);
		Assert.False(Scenes.Any("UIGameUpdater").active);
		Play.Send("Before_LoginClicked");
		Assert.True(Scenes.Any("LoginUser").active);
	}
}
