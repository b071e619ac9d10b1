/*
 * Tests two popup paths. Awake sets up the serialized CommonPopup with the inspector title,
 * contents and one to three buttons, and each button's handler only logs. OnGUI queues a
 * gacha-store popup through PopupManager. A queued popup appears only when "Show" calls
 * ShowPopupNext, so press "PopUpAdd" first.
 */
using System;
using UnityEngine;

public class CommonPopupTest : MonoBehaviour
{
    [SerializeField]
    private CommonPopup _commonPopup;

    [SerializeField]
    private String _title;

    [SerializeField]
    private String _contents;

    [SerializeField]
    private String[] _buttonNames;

    void Awake()
    {
        // Only lengths 1 to 3 set up the popup. An empty array, or one with four or more names,
        // skips Init. Example: two names pair names[0] with OnBtn1 and names[1] with OnBtn2.
        switch (_buttonNames.Length)
        {
            case(1):
                _commonPopup.Init(_title, _contents, _buttonNames[0], OnBtn1);
                break;
            case(2):
                _commonPopup.Init(_title, _contents, _buttonNames[0], OnBtn1, _buttonNames[1], OnBtn2);
                break;
            case(3):
                _commonPopup.Init(_title, _contents, _buttonNames[0], OnBtn1, _buttonNames[1], OnBtn2, _buttonNames[2], OnBtn3);
                break;
        }
    }

    void OnBtn1()
    {
        Debug.Log("onBtn1");
    }

    void OnBtn2()
    {
        Debug.Log("onBtn2");
    }

    void OnBtn3()
    {
        Debug.Log("onBtn3");
    }

    /// <summary>
    /// The OnBtn method groups in Awake bind to whichever overload matches Init's delegate type.
    /// This form also logs its argument.
    /// </summary>
    void OnBtn1(object go)
    {
        Debug.Log("onBtn1");
        Debug.Log (go.ToString());
    }
    
    void OnBtn2(object go)
    {
        Debug.Log("onBtn2");
        Debug.Log (go.ToString());
    }
    
    void OnBtn3(object go)
    {
        Debug.Log("onBtn3");
        Debug.Log (go.ToString());
    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (GUILayout.Button("PopUpAdd"))
        {
            // popup for test
            PopUp_Gatcha_param popup_param = new PopUp_Gatcha_param();
            StringMapData data = DataManager.GetStringMapData(7017);
            string contents = data.Data;
            popup_param._title = "Gangnam Skype";
            // The fetched string serves as a format pattern, and 201 fills its {0} placeholder.
            popup_param._contents = string.Format(contents, 201);
            
            PopupInfo popUpInfoNight = new PopupInfo(POPUPTYPE.STORE_GATCHA, popup_param);
            PopupManager.Instance.Add(popUpInfoNight);
        }
        
        if (GUILayout.Button("Show"))
        {
            PopupManager.Instance.ShowPopupNext();
        }
    }
}
