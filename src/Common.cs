/*
 * Holds game-wide state as static fields, so values such as salary, answer counts, question group
 * and game-over flags outlive scene loads and are read and written directly by other scripts.
 */
using UnityEngine;

public class Common : MonoBehaviour {
	//link web chinh
	public const string LINK_WEB = "http://game-studio.example";
	//khai bao cac hằng position
	public const string POSITION_DIRECTOR = "社長";
	public const string POSITION_GENERAL_MANAGER = "部長";
	public const string POSITION_SECTION_HEAD = "課長";
	public const string POSITION_ASSISTANT = "係長";
	public static int levelConcentrate = 0;
	public static int numberCorrectContinuous = 0;
	public static int salery;
	public static int totalAnswer;
	public static  float luongCoBan;
	public static int levelNyanKo;
	public static bool runCountDown;
	public static bool quitgame = false;
	public static int saleryUpLevel;
	public static bool win = true;
	public static bool CHANGE_TIME = false;
	public static bool DEBUG = false;
	public static bool DEBUGQuestion = false;
	public static int countGameOver = 0;
    public static bool gameOver = false;
	/// <summary>
	/// Picks the question id block textArea draws from: a value n from 1 to 10 gives ids 50*(n-1)
	/// to 50*n-1, so 3 gives 100 to 149.
	/// </summary>
	public static int groupQuestion;
	public static int answerCorrect = 0; 
	public static int answerInCorrect = 0;
	
}
