/*
 * Weapon button panel. On Start it reads the level number from GameScript and hides the weapon
 * buttons that level lacks. The toggle press slides every weapon button out, or back, with its
 * position tween.
 */
using DG.Tweening;
using UnityEngine;

public class GameBtnsScript : MonoBehaviour
{
	private void Start()
	{
		this.GS = GameObject.Find("GameScript").GetComponent<GameScript>();
		this.SetBtnInLevels();
	}

	private void SetBtnInLevels()
	{
		// Buttons are hidden from index 0 upward. Levels 1 and 2 hide three and level 3 hides two.
		// Level 4 hides one, and any other level keeps all.
		switch (this.GS.levelNumber)
		{
		case 1:
			this.weaponbtn[0].SetActive(false);
			this.weaponbtn[1].SetActive(false);
			this.weaponbtn[2].SetActive(false);
			break;
		case 2:
			this.weaponbtn[0].SetActive(false);
			this.weaponbtn[1].SetActive(false);
			this.weaponbtn[2].SetActive(false);
			break;
		case 3:
			this.weaponbtn[0].SetActive(false);
			this.weaponbtn[1].SetActive(false);
			break;
		case 4:
			this.weaponbtn[0].SetActive(false);
			break;
		default:
			return;
		}
	}

	public void BtnToggleWeapons()
	{
		this.isToggle = !this.isToggle;
		if (this.isToggle)
		{
			foreach (GameObject btn in this.weaponbtn)
			{
				btn.GetComponent<TweenPosition>().PlayForward();
			}
		}
		else
		{
			foreach (GameObject btn in this.weaponbtn)
			{
				btn.GetComponent<TweenPosition>().PlayReverse();
			}
		}
		// Every press switches off the toggle's scale tween, if it has one.
		if (this.toggleBtn.GetComponent<TweenScale>())
		{
			this.toggleBtn.GetComponent<TweenScale>().enabled = false;
		}
	}

	private GameScript GS;

	public GameObject[] weaponbtn;

	public GameObject toggleBtn;

	private bool isToggle;
}
