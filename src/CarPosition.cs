/*
 * Measures how far a car has progressed along an ordered list of checkpoints. Checkpoint triggers
 * call ReachCheckpoint, which moves the current and previous indices and banks the distance
 * covered so far. BkwdDistance adds the live distance from the previous checkpoint to that bank,
 * and FrwdDistance gives the straight distance to the next checkpoint.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour {

	public Transform[] checkpoints;

	public int curCheckpointNum = 0;
	public int prevCheckpointNum;

	private Transform myTransform;
	private float savedDistance = 0f;
	private float[] savedDistances;

	void Awake () {

		myTransform = transform;

		prevCheckpointNum = curCheckpointNum - 1;
		
		savedDistances = new float[checkpoints.Length];
	}


	public void ReachCheckpoint (Transform checkpoint) {

		for (int a = 0; a < checkpoints.Length; a++){
						
			if (checkpoints[a] == checkpoint) {
			
				if (a >= curCheckpointNum) {
					
					// This is computed before the indices move, so it includes the leg from the
					// old previous checkpoint to this one. For example, a bank of 0 plus 50 units
					// driven from checkpoint 0 stores 50 at checkpoint 1.
					savedDistance = BkwdDistance();
					
					savedDistances[a] = savedDistance;

					curCheckpointNum = a+1;
					
					prevCheckpointNum = a;
				}
				else {
					
					// Driving back over an earlier checkpoint restores the bank recorded at the
					// checkpoint before it, or zero at the first one.
					if (a > 0) {
						
						savedDistance = savedDistances[a-1];
					}
					else {

						savedDistance = 0f;
					}
					
					curCheckpointNum = a;
					
					prevCheckpointNum = a-1;
				}
			}
		}
	}
	
	public float FrwdDistance () {
		
		float dist = 0f;

		// Past the last checkpoint the index equals the array length, so the forward distance is
		// 0.
		if (curCheckpointNum < checkpoints.Length) {
			
			dist = (checkpoints[curCheckpointNum].position - myTransform.position).magnitude;
		}

		
		return dist;
		
	}


	public float BkwdDistance () {
	
		float dist = 0f;

		
		
		if (prevCheckpointNum > -1 && prevCheckpointNum < checkpoints.Length) {
		
			dist = (checkpoints[prevCheckpointNum].position - myTransform.position).magnitude;

		}

		
		return savedDistance + dist;

	}
}
