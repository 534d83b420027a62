/*
 * Spins a row of prize cells that slows to a stop, then reveals the winner. setActive picks the
 * prize and resets the cells. Update decelerates the row and, after a short pause, shows the
 * winner. The winner's finish message comes back here and goes upward as showPrizeButton.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PrizeList : MonoBehaviour {

	public Transform[] prizecell;
	[HideInInspector]
	public bool firstRun;
	private int prize;
	private float smoothValue = 0.246f;
	private int stopTimer = 10;

	void Start(){
		
	}

	void Update () {
		float minValue = -0.05f;
		// smoothValue drops 0.001 a frame, from 0.246 to about -0.01, over 256 frames. stopTimer
		// then counts from 10 to 0 over 11 frames while the cells drift back about 0.01 a frame.
		// showPrize runs once, because stopTimer keeps going negative afterwards.
		if (smoothValue > -0.01f && stopTimer == 10) {
			smoothValue = Mathf.Clamp (smoothValue - 0.001f, minValue, 1);
		} else if(stopTimer-- == 0){
			smoothValue = 0;		
			showPrize ();
		}

		if (smoothValue >= minValue) {
			for (int i = 0; i < prizecell.Length; i++) {
				PrizeCell cell = prizecell [i].GetComponent<PrizeCell> ();
				cell.move (smoothValue);
			}
		}
	}


	

	void showPrize(){
		prizecell [prize].GetComponent<PrizeCell> ().show ();
	}

	public void setActive(){
		gameObject.SetActive (true);
		prize = PrizeManager.Instance.prize.getPrizeNumber(firstRun);
		smoothValue  = 0.246f;
		stopTimer = 10;
		for (int i = 0; i < prizecell.Length; i++) {
			PrizeCell cell = prizecell [i].GetComponent<PrizeCell> ();
			cell.init (Options.PRIZE_COINS_VALUE[i], 4, i);
			cell.isPrize = (i == prize);
		}
		Vector3 vecPos = prizecell[6].localPosition;
		// The winner and cell 6 trade places, so the winner always takes cell 6's start position.
		prizecell [6].localPosition = prizecell [prize].localPosition;
		prizecell [prize].localPosition = vecPos;
	}

	private void finishCellAnimation(){
		gameObject.SetActive (false);
		SendMessageUpwards ("showPrizeButton", prize);
	}

}
