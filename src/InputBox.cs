/*
 * Handles a name-entry box that persists across scenes; Awake keeps the first instance and
 * destroys later copies. onClickedInputBox lowercases the entered text. A name of more than two
 * characters enables Continue, is saved under m_pname and is shown title-cased in the menu. The
 * name is stored in dataGame.m_userName either way.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine;

public class InputBox : MonoBehaviour
{
    [SerializeField]
    public GameObject ipText;

    public GameObject continueButn;
    public GameObject requiredText;
    //user name
    public Text welcometext;
    public DataGame dataGame;


    public static InputBox Instance;


    void Awake()
    {
        InstantiateController();
    }

    private void InstantiateController()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);

        }
        else
        {
            if (this != Instance)
            {
                Destroy(this.gameObject);

            }


        }
    }
    public void onClickedInputBox(InputField text)
    {
        Debug.Log("1111111111111111111111111111    " + text);

        // The name is read from ipText, not from the passed field, which is only logged.
        string _userName = ipText.GetComponent<InputField>().text;
        _userName = _userName.ToLower();

        if (_userName.Length > 2)
        {
            continueButn.SetActive(true);
            requiredText.SetActive(false);
            PlayerPrefs.SetString("m_pname", _userName);
            ShowUserName(_userName);
        }
        else
        {
            continueButn.SetActive(false);
            requiredText.SetActive(true);
        }
        dataGame.m_userName = _userName;


    }

    void ShowUserName(string name)
    {
        if (Application.loadedLevelName == "MenuScene")
        {
			// ToTitleCase capitalizes each word's first letter, so "john smith" becomes "John
			// Smith".
			string tmpName = FirstCharToUpper(name);

			// Longer names are cut to maxNameLength and end in "..". With a limit of 6,
			// "Alexander" (9) loses 3 characters and shows "Alexan..".
			if(tmpName.Length > dataGame.maxNameLength)
			{
				tmpName = tmpName.Remove(dataGame.maxNameLength, (tmpName.Length - dataGame.maxNameLength));
				tmpName +="..";
			}

			welcometext.text = tmpName;
        }
    }


    string FirstCharToUpper(string input)
    {
        return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
    }
}
