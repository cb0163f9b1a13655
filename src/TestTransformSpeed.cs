/*
 * Times 10,000 reads of transform.position and then 10,000 reads of localPosition, and logs each
 * elapsed tick count divided by ten million.
 */
using System.Diagnostics;
using UnityEngine;

public class TestTransformSpeed : MonoBehaviour
{
	void Start()
	{
		Stopwatch sw1 = new Stopwatch ();
		sw1.Start();
		for (int i = 0; i < 10000; i++)
		{
			Vector3 v= transform.position;
		}
		sw1.Stop();
		
		UnityEngine.Debug.Log(sw1.ElapsedTicks / 10000000f);
		
		sw1.Reset();
		sw1.Start();
		for (int i = 0; i < 10000; i++)
		{
			Vector3 v= transform.localPosition;
		}
		sw1.Stop();
		UnityEngine.Debug.Log(sw1.ElapsedTicks / 10000000f);
	}
}
