using UnityEngine;

// пишет в лог каждое касание экрана (нажатие мыши), чтобы по логам было видно, что нажимал игрок
public class DbgTouchLogTracker : MonoBehaviour
{
	static DbgTouchLogTracker instance = null;


	public static void Init()
	{
		if ( instance != null ) { return; }

		GameObject go = new GameObject( "DbgTouchLogTracker" );
		instance = go.AddComponent<DbgTouchLogTracker>();
	} // end Init()


	void Update()
	{
		if ( Input.touchSupported )
		{
			for ( int i = 0; i < Input.touchCount; ++i )
			{
				Touch touch = Input.GetTouch( i );
				if ( touch.phase == TouchPhase.Began )
				{
					Dbg.logFormat( "DbgTouchLogTracker   touch {0}  pos {1}", touch.fingerId, touch.position );
				}
			}
		}
		else if ( Input.GetMouseButtonDown( 0 ) )
		{
			Dbg.logFormat( "DbgTouchLogTracker   mouse pos {0}", Input.mousePosition );
		}
	} // end Update()

} // end class DbgTouchLogTracker
