/*
 * Randomly flips the object on X, on Y, on both or on neither at start, giving four equally likely
 * orientations.
 */
using UnityEngine;

public class StageObjHishiOneCorner : MonoBehaviour
{
	void Start ()
	{
		var flipX = UnityEngine.Random.Range( 0, 2 ) == 1;
		var flipY = UnityEngine.Random.Range( 0, 2 ) == 1;
		
		float angleX = 0f;
		float angleY = 0f;
		if ( flipX ) angleX = 180f;
		if ( flipY ) angleY = 180f;
		
		this.transform.localRotation = Quaternion.Euler( angleX, angleY, 0f );
	}
}
