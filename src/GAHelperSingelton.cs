/*
 * Keeps one object alive across scene loads: Awake stores the first instance statically and
 * destroys later copies, while logScreen forwards screen names to GoogleAnalyticsV4.
 */
using UnityEngine;

public class GAHelperSingelton : MonoBehaviour {

	static GAHelperSingelton instance = null;
	void  Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	void  Awake ()
	{
		if ( instance == null )
		{
			instance = this;
		}
		else if ( instance != this )

		{
			Destroy( gameObject );
		}
		
		DontDestroyOnLoad(gameObject);
	}
	
	void  Update ()
	{
	}
	
	public static GAHelperSingelton getInstance()
	{
		return instance;
	}

	public void logScreen(string screenName)
	{
		GoogleAnalyticsV4.getInstance().LogScreen(screenName);
	}
}
