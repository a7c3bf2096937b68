/*
 * Talks to a MySQL database for accounts, news and per-level scores, through one instance created
 * on first use. Login, news and score loads run on a ThreadedExecuter: the work function queries
 * the database, and the result callback writes the outcome into a public status field
 * (nLastLoginAttempt, nNewsLoadProgress or nScoreLoadProgress) that the menu polls. CreateUser
 * instead runs on the calling thread and returns its code. Update_HighScoreTable rebuilds the
 * filtered level list when asked, and after each finished score load it fills the table once by
 * cloning the _ScoreContents template row per score. A request counter under a lock keeps all but
 * the newest score load from publishing rows.
 */
using System.Collections.Generic;
using MySqlConnector;
using UnityEngine;

/// <summary>
/// The menu's link to the game's database: accounts, news and the leaderboards. Logins, news and
/// scores load on another thread through ThreadedExecuter; the menu polls the progress values and
/// drives Update_HighScoreTable every frame.
/// </summary>
public class MySQLManager {

	/// <summary>
	/// One enum serves both the news load and the score load.
	/// </summary>
	public enum eScoreLoadProgress { IDLE, LOADING, DONE };
	
	public class NewsData
	{
		public string title;
		public string text;
		public System.DateTime date;
	}
	
	public class ScoreData
	{
		public string username;
		public float time;
		public float total_rolled;
		public float avg_speed;
	}
	
	private static MySQLManager m_Instance;
	
	/// <summary>
	/// The instance is created on first access. Its constructor reads the find-my-score preference
	/// and builds the level list.
	/// </summary>
	public static MySQLManager Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = new MySQLManager();
			}
			return m_Instance;
		}
	}
	
	//The database on this machine
	public string m_sConnectionString = "Server=localhost;Port=3306;Database=gamedb;User ID=gameuser;Password=gamepass;";
	
	//1 idle, 2 checking, 0 signed in, -1 exception, -2 wrong password, -3 unknown name, -4 empty field
	public int nLastLoginAttempt = 1;
	/// <summary>
	/// Set by a successful login or account creation. The score table compares each row's name with
	/// it.
	/// </summary>
	public string m_CurrentUser = string.Empty;
	
	public eScoreLoadProgress nNewsLoadProgress = eScoreLoadProgress.IDLE;
	public eScoreLoadProgress nScoreLoadProgress = eScoreLoadProgress.IDLE;
	public List<NewsData> m_CurrentNewsData = new List<NewsData>();
	public List<ScoreData> m_CurrentScoreData = new List<ScoreData>();
	
	//Leaderboard browsing
	public int HS_currLevel = 1;
	/// <summary>
	/// The position of HS_currLevel in HS_CurrentLevelIndices. It is -1 after a rebuild that
	/// filters the current level out.
	/// </summary>
	public int HS_IndicesIndex = 0;
	public List<int> HS_CurrentLevelIndices = new List<int>();
	public bool HS_Chapter1Display = true;
	public bool HS_Chapter2Display = false;
	public bool HS_Chapter3Display = false;
	public bool HS_PaperLevelDisplay = true;
	public bool HS_RubberLevelDisplay = true;
	public bool HS_MetalLevelDisplay = true;
	public bool HS_FindMyScore = false;
	/// <summary>
	/// The menu sets this to have the next Update_HighScoreTable call rebuild the level list.
	/// </summary>
	public bool m_bUpdateScoreIndices = false;
	public UILabel m_HighScoreLevelLabel;
	
	/// <summary>
	/// Limits filling to once per finished load. RunUpdateScoreTable resets it.
	/// </summary>
	private bool m_bScoreTableFilled = false;
	/// <summary>
	/// Numbers each score request, so a late result can tell whether it is still the newest.
	/// </summary>
	private int m_iScoreRequest = 0;
	private object m_ScoreLock = new object();
	
	private MySQLManager()
	{
		// Only a stored 1 turns the option on. A missing key reads as 0 and leaves it off.
		HS_FindMyScore = PlayerPrefs.GetInt("FindMyScore") == 1;
		HS_CurrentLevelIndices = BuildLevelIndices();
	}
	
	private static string Hash(string password)
	{
		// Gives the SHA-256 of the UTF-8 bytes as 64 uppercase hex characters. Since the
		// comparison in LoginUser is exact, the stored password_hash must be in that same form.
		return System.Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(password)));
	}
	
	public void RunLoginUser(string sUsername, string sPassword)
	{
		// Setting 2 first lets the menu show "checking" at once, until the callback stores the
		// final code.
		nLastLoginAttempt = 2;
		
		ThreadedExecuter<object> executer = new ThreadedExecuter<object>(() => LoginUser(sUsername, sPassword), result => nLastLoginAttempt = (int)result);
		executer.Start();
	}
	
	private object LoginUser(string sUsername, string sPassword)
	{
		// Empty fields are rejected with -4 before any connection is opened.
		if(sUsername == string.Empty || sPassword == string.Empty)
			return -4;
		
		try
		{
			using(MySqlConnection connection = new MySqlConnection(m_sConnectionString))
			{
				connection.Open();
				MySqlCommand command = new MySqlCommand("SELECT password_hash FROM accounts WHERE username = @name", connection);
				command.Parameters.AddWithValue("@name", sUsername);
				object stored = command.ExecuteScalar();
				
				// No matching row gives null, which means an unknown name. A NULL hash would fail
				// the string cast and land in the catch as -1.
				if(stored == null)
					return -3;
				if((string)stored != Hash(sPassword))
					return -2;
				
				// This runs on the worker thread, before the callback stores the code 0.
				m_CurrentUser = sUsername;
				return 0;
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
			return -1;
		}
	}
	
	/// <summary>
	/// Runs synchronously. Returns 0 for created, -1 for an exception, -2 for a taken name, -3 for
	/// an empty field and -4 for a password mismatch. The email is not checked.
	/// </summary>
	public int CreateUser(string sUsername, string sPassword, string sPasswordConfirm, string sEmail)
	{
		if(sUsername == string.Empty || sPassword == string.Empty || sPasswordConfirm == string.Empty)
			return -3;
		if(sPassword != sPasswordConfirm)
			return -4;
		
		try
		{
			using(MySqlConnection connection = new MySqlConnection(m_sConnectionString))
			{
				connection.Open();
				
				MySqlCommand command = new MySqlCommand("SELECT username FROM accounts WHERE username = @name", connection);
				command.Parameters.AddWithValue("@name", sUsername);
				// The name is looked up first, then inserted on the same open connection.
				if(command.ExecuteScalar() != null)
					return -2;
				
				command = new MySqlCommand("INSERT INTO accounts (username, password_hash, email) VALUES (@name, @hash, @email)", connection);
				command.Parameters.AddWithValue("@name", sUsername);
				command.Parameters.AddWithValue("@hash", Hash(sPassword));
				command.Parameters.AddWithValue("@email", sEmail);
				command.ExecuteNonQuery();
				
				m_CurrentUser = sUsername;
				return 0;
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
			return -1;
		}
	}
	
	public void RunLatestNews()
	{
		// LOADING is set before the thread starts, so a poll never sees the previous DONE.
		nNewsLoadProgress = eScoreLoadProgress.LOADING;
		
		ThreadedExecuter<List<NewsData>> executer = new ThreadedExecuter<List<NewsData>>(LatestNews, result =>
		{
			m_CurrentNewsData = result;
			nNewsLoadProgress = eScoreLoadProgress.DONE;
		});
		executer.Start();
	}
	
	private List<NewsData> LatestNews()
	{
		List<NewsData> news = new List<NewsData>();
		// A failure is only logged. The rows read so far, possibly none, are still returned, and
		// the callback marks DONE.
		try
		{
			using(MySqlConnection connection = new MySqlConnection(m_sConnectionString))
			{
				connection.Open();
				using(MySqlDataReader reader = new MySqlCommand("SELECT title, text, date FROM news ORDER BY date DESC", connection).ExecuteReader())
				{
					while(reader.Read())
					{
						news.Add(new NewsData { title = reader.GetString(0), text = reader.GetString(1), date = reader.GetDateTime(2) });
					}
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
		}
		return news;
	}
	
	/// <summary>
	/// Loads the scores of HS_currLevel sorted by time, total_rolled or avg_speed (time when empty),
	/// ASC or DESC. The user name and limit are taken and not used.
	/// </summary>
	public void RunUpdateScoreTable(string sSortColumn, string sSortType, string sUsername, int iLimit)
	{
		// Column and order cannot be parameters, so only fixed words are spliced in. Any other
		// column becomes "time", and anything but exactly "DESC" becomes "ASC". For example,
		// ("avg_speed", "desc") gives "ORDER BY avg_speed ASC, id".
		if(sSortColumn != "total_rolled" && sSortColumn != "avg_speed")
			sSortColumn = "time";
		if(sSortType != "DESC")
			sSortType = "ASC";
		
		// The trailing id gives rows with equal values a fixed order.
		string sql = "SELECT username, time, total_rolled, avg_speed FROM scores WHERE level = @level ORDER BY " + sSortColumn + " " + sSortType + ", id";
		// The level is captured now, so changing HS_currLevel later does not change this request.
		int iLevel = HS_currLevel;
		int iRequest;
		lock(m_ScoreLock)
		{
			// Two quick calls get numbers 1 and 2. If request 1 finishes last, its result is
			// dropped.
			iRequest = ++m_iScoreRequest;
		}
		
		nScoreLoadProgress = eScoreLoadProgress.LOADING;
		// Clearing the flag lets the next DONE fill the table again.
		m_bScoreTableFilled = false;
		
		//Only the latest request fills the table
		ThreadedExecuter<List<ScoreData>> executer = new ThreadedExecuter<List<ScoreData>>(() => Scores(sql, iLevel), result =>
		{
			lock(m_ScoreLock)
			{
				if(iRequest == m_iScoreRequest)
				{
					m_CurrentScoreData = result;
					nScoreLoadProgress = eScoreLoadProgress.DONE;
				}
			}
		});
		executer.Start();
	}
	
	private List<ScoreData> Scores(string sql, int iLevel)
	{
		List<ScoreData> scores = new List<ScoreData>();
		// As with the news, a failure is logged and a partial or empty list is returned.
		try
		{
			using(MySqlConnection connection = new MySqlConnection(m_sConnectionString))
			{
				connection.Open();
				MySqlCommand command = new MySqlCommand(sql, connection);
				command.Parameters.AddWithValue("@level", iLevel);
				using(MySqlDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						scores.Add(new ScoreData { username = reader.GetString(0), time = reader.GetFloat(1), total_rolled = reader.GetFloat(2), avg_speed = reader.GetFloat(3) });
					}
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
		}
		return scores;
	}
	
	/// <summary>
	/// The levels of each shown chapter that use a shown marble: 1-6 rubber, 7-8 paper, 9-10 metal,
	/// and 11-30 every marble.
	/// </summary>
	private List<int> BuildLevelIndices()
	{
		List<int> levels = new List<int>();
		// A level's chapter is (level - 1) / 10, so level 10 is in chapter index 0 and level 11 in
		// index 1.
		bool[] chapters = { HS_Chapter1Display, HS_Chapter2Display, HS_Chapter3Display };
		
		for(int level = 1; level <= 30; level++)
		{
			// With chapter 1 shown and rubber hidden, levels 7 to 10 remain. The metal test only
			// matters for 9 and 10, since every level above 10 passes already.
			bool marbleShown = level > 10 
				|| (level <= 6 && HS_RubberLevelDisplay)
				|| (level > 6 && level <= 8 && HS_PaperLevelDisplay)
				|| (level > 8 && HS_MetalLevelDisplay);
			
			if(chapters[(level - 1) / 10] && marbleShown)
			{
				levels.Add(level);
			}
		}
		return levels;
	}
	
	public void Update_HighScoreTable()
	{
		if(m_bUpdateScoreIndices)
		{
			m_bUpdateScoreIndices = false;
			HS_CurrentLevelIndices = BuildLevelIndices();
			// IndexOf gives -1 when the current level is no longer listed.
			HS_IndicesIndex = HS_CurrentLevelIndices.IndexOf(HS_currLevel);
		}
		
		// Only a finished load that has not been drawn yet goes on.
		if(nScoreLoadProgress != eScoreLoadProgress.DONE || m_bScoreTableFilled)
			return;
		
		GameObject scoreTable = GameObject.Find("_ScoreTable");
		if(scoreTable == null)
			return;
		
		// Set before filling, so each load is drawn once.
		m_bScoreTableFilled = true;
		
		//Clears the previous rows
		foreach(Transform row in scoreTable.transform)
		{
			// Removes earlier clones, such as "_Score0", and keeps the template.
			if(row.name.StartsWith("_Score") && row.name != "_ScoreContents")
			{
				Object.Destroy(row.gameObject);
			}
		}
		
		GameObject scoreContents = scoreTable.transform.FindChild("_ScoreContents").gameObject;
		// The template is hidden, so only the clones show.
		scoreContents.SetActiveRecursively(false);
		
		for(int i = 0; i < m_CurrentScoreData.Count; ++i)
		{
			ScoreData score = m_CurrentScoreData[i];
			GameObject go = (GameObject)Object.Instantiate(scoreContents);
			go.transform.parent = scoreTable.transform;
			go.transform.localScale = Vector3.one;
			// Rows sit 25 units apart going down, so row 3 is at y -75.
			go.transform.localPosition = new Vector3(0.0F, -25.0F * i, 0.0F);
			go.name = "_Score" + i;
			go.SetActiveRecursively(true);
			
			// The rank is the row's place in the sorted result, starting at 1.
			go.transform.FindChild("RankLabel").GetComponent<UILabel>().text = (i + 1).ToString();
			go.transform.FindChild("NameLabel").GetComponent<UILabel>().text = score.username;
			go.transform.FindChild("TimeLabel").GetComponent<UILabel>().text = MainMenuScript.FormatLevelTime(score.time);
			go.transform.FindChild("DistanceLabel").GetComponent<UILabel>().text = score.total_rolled.ToString("0.00");
			go.transform.FindChild("SpeedLabel").GetComponent<UILabel>().text = score.avg_speed.ToString("0.00");
			
			//Marks the signed in player's row
			if(HS_FindMyScore && score.username == m_CurrentUser)
			{
				go.transform.FindChild("NameLabel").GetComponent<UILabel>().color = Color.yellow;
			}
		}
	}
}
