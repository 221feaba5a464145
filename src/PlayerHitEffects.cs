using UnityEngine;

/// <summary>
/// Controls the blood spots on the screen
/// </summary>
public class PlayerHitEffects{

    public const int MaxBlood = 4;      // maximum number of blood markers at any given time

    private EZGuiContentLoader contentLoader;

	private HitMarker[] hitMarkers = new HitMarker[MaxBlood];

    public void Init()
    {
        contentLoader = LevelSpawnController.EZContentLoader;

        for ( int i = 0; i < MaxBlood; i++ )
        {
            hitMarkers[ i ] = new HitMarker();
            hitMarkers[ i ].Initialize( contentLoader.BloodMarkers[ i ] );
        }

        Restart();
    }

    /// <summary>
    /// Call when restarting the game - disables all the blood markers in use
    /// </summary>
    public void Restart()
    {
        for ( int i = 0; i < MaxBlood; i++ )
        {
            hitMarkers[ i ].Restart();
        }
    }

    /// <summary>
    /// Call to create a new blood marker
    /// </summary>
    /// <param name="direction">The bullets direction</param>
	public void Hit(Vector3 direction){

		if( direction.x < 0.0f ){

			hitMarkers[3].Activate( direction );

		}else if(direction.x != 0.0f){

			hitMarkers[1].Activate( direction );

		}else if(direction.z < 0.0f){

			hitMarkers[0].Activate( direction );

		}else if(direction.z != 0.0f ){

			hitMarkers[2].Activate( direction) ;

		}
	}

    /// <summary>
    /// Called from main update
    /// </summary>
	public void Update(){
		
		//for the input there are 4 possible texture to load

		for(int i = 0; i < MaxBlood; i++){

			hitMarkers[i].Update( Time.deltaTime );

		}
	}
}
