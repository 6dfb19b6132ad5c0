/*
 * Runs a one-shot delayed callback: SetCallBack stores the callback with a randomized delay, and
 * the first SetDamage starts a coroutine that calls it and then clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomAI : MonoBehaviour
{
	private VoidDelegate mBoomCallBack;
	private bool mStartTime;
	private float mBoomTime = 100f;

	public void SetCallBack(VoidDelegate callback, int boomtime)
	{
		mBoomCallBack = callback;
		// The delay is the given seconds plus a random offset from -0.5 to 1.5, so 3 gives between
		// 2.5 and 4.5.
		mBoomTime = boomtime + UnityEngine.Random.Range(-0.5f, 1.5f);
	}

	public void SetDamage()
	{
		// Later calls are ignored, so the callback fires at most once.
		if(mStartTime)
		{
			return;
		}
		mStartTime = true;
		StartCoroutine(DelayBoom());
	}

	private IEnumerator DelayBoom()
	{
		yield return new WaitForSeconds(mBoomTime*Time.timeScale);
		if(mBoomCallBack != null)
		{
			mBoomCallBack();
			mBoomCallBack = null;
		}
	}

	private void OnDestroy()
	{
		mBoomCallBack = null;
	}
}
