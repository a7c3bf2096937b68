// Jobs 7, 8 and 9: accounts, news and leaderboards through the menu's own handlers, against the
// MariaDB server that scripts/db.sh starts.
using System;
using System.Net;
using System.Net.Sockets;
using MySqlConnector;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test sends the menu's button messages through Play and checks label text, which panels are
/// active and MySQLManager state against the test database.
/// </summary>
public class DatabaseTests
{
	static void Sql(string sql, params object[] values)
	{
		using (MySqlConnection connection = new MySqlConnection(MySQLManager.Instance.m_sConnectionString))
		{
			connection.Open();
			MySqlCommand command = new MySqlCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Clears accounts, scores and news after Play.Restart, so rows from an earlier test can't
	/// change sort order, news order or the 'Username Already Taken' check.
	/// </summary>
	static MainMenuScript Menu()
	{
		Play.Restart();
		Sql("DELETE FROM accounts");
		Sql("DELETE FROM scores");
		Sql("DELETE FROM news");
		return Play.Menu();
	}

	static void Type(string input, string text) { Scenes.Any(input).GetComponentInChildren<UILabel>().text = text; }

	/// <summary>
	/// Returns the create error label's text. Tests use it to read fault messages, and they also
	/// call it without reading the result just to sign a new user in.
	/// </summary>
	static string Create(string name, string password, string confirmation)
	{
		Play.Send("Before_NewUserClicked");
		Type("Create_Username", name);
		Type("Create_Password", password);
		Type("Create_PasswordConfirm", confirmation);
		Play.Send("Create_AcceptClicked");
		return Play.Label("LastUserCreateError").text;
	}

	/// <summary>
	/// nLastLoginAttempt stays 2 while a check runs, so frames are stepped until it changes, then
	/// one more before the error label is read. The label is empty after a successful login.
	/// </summary>
	static string Login(string name, string password)
	{
		Play.Send("Before_LoginClicked");
		Type("Login_Username", name);
		Type("Login_Password", password);
		Play.Send("Login_AcceptClicked");
		Play.Until(() => MySQLManager.Instance.nLastLoginAttempt != 2);
		Play.Frames(1);
		return Play.Label("LastLoginError").text;
	}

	[Fact]
	public void Accounts_NewUserSignsIn_LogoutReturns_LoginSignsInAgain()
	{
		Menu();
		Create("ana", "secret", "secret");
		Assert.True(Scenes.Any("ActiveUser").active);
		Assert.False(Scenes.Any("CreateUser").active);
		Assert.Equal("ana", MySQLManager.Instance.m_CurrentUser);
		// Going to options and back must return to the signed-in panel, not the BeforeUser one.
		Play.Send("OptionsButtonClicked");
		Play.Send("LeaveOptionsMenu");
		Assert.True(Scenes.Any("ActiveUser").active);
		Assert.False(Scenes.Any("BeforeUser").active);
		Play.Send("Active_LogoutClicked");
		Assert.Equal(string.Empty, MySQLManager.Instance.m_CurrentUser);
		Assert.True(Scenes.Any("LoginUser").active);
		Assert.Equal(string.Empty, Login("ana", "secret"));
		Assert.True(Scenes.Any("ActiveUser").active);
		Assert.Equal("ana", MySQLManager.Instance.m_CurrentUser);
	}

	[Fact]
	public void Accounts_EachFaultShowsItsMessage()
	{
		Menu();
		// Empty fields are reported before the passwords are compared. The create message says
		// 'fields' and the login message says 'Fields'.
		Assert.Equal("Please Input All fields", Create("ana", "", "secret"));
		Assert.Equal("Passwords Do Not match", Create("ana", "secret", "other"));
		Play.Send("Create_CancelClicked");
		// Creating a user signs in, and logging out opens the login panel, so that panel is
		// cancelled before the create form is reached again.
		Create("ana", "secret", "secret");
		Play.Send("Active_LogoutClicked");
		Play.Send("Login_CancelClicked");
		Assert.Equal("Username Already Taken", Create("ana", "secret", "secret"));
		Play.Send("Create_CancelClicked");
		Assert.Equal("Incorrect Password", Login("ana", "wrong"));
		Assert.Equal("Username does not exist", Login("bea", "secret"));
		Assert.Equal("Please Input All Fields", Login("", "secret"));
		Assert.Equal(string.Empty, MySQLManager.Instance.m_CurrentUser);
		Assert.Equal(1, MySQLManager.Instance.nLastLoginAttempt);
		// Port 1 with a two second timeout makes the next create fail to connect and show its
		// exception message.
		MySQLManager.Instance.m_sConnectionString = "Server=localhost;Port=1;User ID=nobody;Connection Timeout=2;";
		Play.Send("Login_CancelClicked");
		Assert.Equal("Create User Exception", Create("cid", "secret", "secret"));
	}

	[Fact]
	public void Login_SpinsWhileItChecks_AndAnUnreachableDatabaseShowsTheException()
	{
		Menu();
		// A server that takes the connection and never answers.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		// Port 0 lets the system choose a free port, read back from LocalEndpoint. Because nothing
		// replies, the login waits out the two second Connection Timeout.
		MySQLManager.Instance.m_sConnectionString = "Server=localhost;Port=" + ((IPEndPoint)silent.LocalEndpoint).Port + ";User ID=nobody;Connection Timeout=2;";
		Play.Send("Before_LoginClicked");
		Type("Login_Username", "ana");
		Type("Login_Password", "secret");
		Play.Send("Login_AcceptClicked");
		// While the attempt runs, the state is 2 and the loading sprite is fully visible. After
		// the failure the sprite fades out within 20 frames.
		Play.Frames(10);
		Assert.Equal(2, MySQLManager.Instance.nLastLoginAttempt);
		Assert.Equal(1f, Scenes.Any("_loading").GetComponent<UISlicedSprite>().alpha);
		Play.Until(() => MySQLManager.Instance.nLastLoginAttempt == 1);
		silent.Stop();
		Assert.Equal("Login Error Exception", Play.Label("LastLoginError").text);
		Assert.False(Scenes.Any("ActiveUser").active);
		Play.Frames(20);
		Assert.True(Scenes.Any("_loading").GetComponent<UISlicedSprite>().alpha <= 0f);
	}

	[Fact]
	public void News_LatestRowsAppearOnceSignedIn()
	{
		Menu();
		Sql("INSERT INTO news (title, text, date) VALUES ('Old', 'first', '2026-03-04 10:00:00'), ('New', 'second', '2026-11-12 10:00:00')");
		Play.Menu(false);
		Play.Until(() => MySQLManager.Instance.nNewsLoadProgress == MySQLManager.eScoreLoadProgress.DONE);
		Create("ana", "secret", "secret");
		Play.Frames(1);
		Assert.True(Scenes.Any("_News0").active);
		// The stored time is expected in local time, shown after the title and two spaces as
		// month-day-year without zero padding. The later row is listed first.
		DateTime date = new DateTime(2026, 11, 12, 10, 0, 0).ToLocalTime();
		Assert.Equal("New  " + date.Month + "-" + date.Day + "-" + date.Year, Scenes.Any("_News0").transform.FindChild("NewsTitleLabel").GetComponent<UILabel>().text);
		Assert.Equal("second", Scenes.Any("_News0").transform.FindChild("NewsTextLabel").GetComponent<UILabel>().text);
		Assert.Equal("first", Scenes.Any("_News1").transform.FindChild("NewsTextLabel").GetComponent<UILabel>().text);
	}

	static UILabel Cell(int row, string column) { return Scenes.Any("_Score" + row).transform.FindChild(column).GetComponent<UILabel>(); }

	static void Shown()
	{
		Play.Until(() => MySQLManager.Instance.nScoreLoadProgress == MySQLManager.eScoreLoadProgress.DONE);
		Play.Frames(1);
	}

	[Fact]
	public void Leaderboards_LoadTheShownLevel_SortByEachHeader_StepLevels_FindMyScore_Exit()
	{
		Menu();
		// Level 1 has three rows and level 2 has one. Sorted by time ascending, level 1 reads bob
		// 10.5, ana 12, cid 15.
		Sql("INSERT INTO scores (username, level, time, total_rolled, avg_speed) VALUES ('ana', 1, 12, 100, 5), ('bob', 1, 10.5, 80, 7),"
			+ " ('cid', 1, 15, 120, 6), ('dan', 2, 9, 50, 4)");
		Create("ana", "secret", "secret");
		Play.Send("Active_LeaderboardsClicked");
		Assert.True(Scenes.Any("_HighScoreScreen").active);
		Assert.False(Scenes.Any("ActiveUser").active);
		Assert.Equal("Hello World", Play.Label("LevelLabel").text);
		Shown();
		Assert.Equal("1", Cell(0, "RankLabel").text);
		Assert.Equal("bob", Cell(0, "NameLabel").text);
		Assert.Equal("00:10.50", Cell(0, "TimeLabel").text);
		Assert.Equal("80.00", Cell(0, "DistanceLabel").text);
		Assert.Equal("7.00", Cell(0, "SpeedLabel").text);
		Assert.Equal("cid", Cell(2, "NameLabel").text);

		// The first click on the time header keeps the ascending order. The second reverses it,
		// puts cid (15) first and shows 'v' on the header.
		Play.Send("HS_TimeSortOnClick");
		Shown();
		Assert.Equal("bob", Cell(0, "NameLabel").text);
		Play.Send("HS_TimeSortOnClick");
		Shown();
		Assert.Equal("cid", Cell(0, "NameLabel").text);
		Assert.Equal("v", Play.Label("TimeSortLabel").text);
		// Sorting by speed puts ana (5) first, so a newly chosen column starts ascending. It also
		// hides the time header's arrow.
		Play.Send("HS_SpeedSortOnClick");
		Shown();
		Assert.Equal("ana", Cell(0, "NameLabel").text);
		Assert.Equal(0f, Play.Label("TimeSortLabel").alpha);
		// Two clicks on distance give descending distance: cid 120, ana 100, bob 80. With only
		// three scores there is no fourth row.
		Play.Send("HS_DistanceSortOnClick");
		Play.Send("HS_DistanceSortOnClick");
		Shown();
		Assert.Equal("cid", Cell(0, "NameLabel").text);
		Assert.Null(Scenes.Any("_Score3"));

		Assert.True(Scenes.Click(Scenes.Any("FindMyScoreCheckBox")));
		Assert.Equal(1, PlayerPrefs.GetInt("FindMyScore"));
		Play.Send("HS_LevelPreviousClick");
		Assert.Equal("Balancing Act", Play.Label("LevelLabel").text);
		Play.Send("HS_LevelForwardClick");
		Shown();
		Assert.Equal("Hello World", Play.Label("LevelLabel").text);
		// With find-my-score on, ana's row, second by distance, is yellow and the others stay
		// white. Level 2 then shows only dan's row.
		Assert.Equal("ana", Cell(1, "NameLabel").text);
		Assert.Equal(Color.yellow, Cell(1, "NameLabel").color);
		Assert.Equal(Color.white, Cell(0, "NameLabel").color);
		Play.Send("HS_LevelForwardClick");
		Shown();
		Assert.Equal("dan", Cell(0, "NameLabel").text);
		Assert.Null(Scenes.Any("_Score1"));

		// Leaving the leaderboard returns to the signed-in panel and sets the score load state
		// back to IDLE.
		Play.Send("HS_ExitClick");
		Assert.False(Scenes.Any("_HighScoreScreen").active);
		Assert.True(Scenes.Any("ActiveUser").active);
		Assert.Equal(MySQLManager.eScoreLoadProgress.IDLE, MySQLManager.Instance.nScoreLoadProgress);
	}

	[Fact]
	public void Leaderboards_ChapterAndMarbleButtonsChooseTheLevelsStepped()
	{
		Menu();
		Create("ana", "secret", "secret");
		Play.Send("Active_LeaderboardsClicked");
		Shown();
		Play.Send("HS_MarbleRubberClick");
		Play.Send("HS_MarblePaperClick");
		Play.Send("HS_MarbleMetalClick");
		Play.Frames(1);
		Play.Send("HS_LevelForwardClick");
		Assert.Equal("Ball of Steel", Play.Label("LevelLabel").text);
		Play.Send("HS_LevelForwardClick");
		Assert.Equal("Balancing Act", Play.Label("LevelLabel").text);
		Play.Send("HS_LevelForwardClick");
		Assert.Equal("Ball of Steel", Play.Label("LevelLabel").text);
		Play.Send("HS_Chapter3Click");
		Play.Send("HS_MarblePaperClick");
		Play.Frames(1);
		Play.Send("HS_LevelPreviousClick");
		Assert.Equal("Order of Operations", Play.Label("LevelLabel").text);
		Play.Send("HS_LevelForwardClick");
		Assert.Equal("Shock Value", Play.Label("LevelLabel").text);
		Play.Send("HS_Chapter2Click");
		Play.Send("HS_Chapter2Click");
		Play.Frames(1);
		Play.Send("HS_LevelForwardClick");
		Assert.Equal("Double Trouble", Play.Label("LevelLabel").text);
		Play.Send("HS_LevelPreviousClick");
		Assert.Equal("Perfect Strangers", Play.Label("LevelLabel").text);
	}
}
