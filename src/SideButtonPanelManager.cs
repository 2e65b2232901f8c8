/*
 * Forwards each side-panel button press to the matching method on the shared UIManager.UI
 * instance, with no state of its own besides an inspector-set animation curve.
 */
using UnityEngine;

public class SideButtonPanelManager : MonoBehaviour
{
	
	public AnimationCurve animCurve;


	public void Start ()
	{
	}

	public void OnEnable()
	{

	}

	public void Btn_WhatSApp()
	{
		UIManager.UI.Btn_WhatsApp();
	}

	public void Btn_Leaderboard()
	{
		UIManager.UI.Btn_ShowLeaderboard();
	}

	public void Btn_Achievement()
	{
		UIManager.UI.Btn_ShowAchievement();
	}

	public void Btn_Option()
	{
		UIManager.UI.ShowOptionsInGame();
	}

	public void Btn_YoYo()
	{
		UIManager.UI.Btn_ShowYoYoAd();
	}
}
