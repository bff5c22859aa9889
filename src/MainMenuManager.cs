/*
 * Singleton recording which menu panel the menu scene should open; Start resets it to Main.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

    public static MainMenuManager share;
    public MenuType currentMenu;//当前菜单类型

	// Use this for initialization
	void Awake () {
        share = this;
	}
	void Start () {
        currentMenu = MenuType.Main;
	}
}
