using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Scripting;
using UnityEngine.UI;

public class DailyGold : MonoBehaviour
{
    [SerializeField]
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        button.onClick.AddListener(ClaimClick);
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only plays the button sound and vibrates. No claim is made here.
    /// </summary>
    private void ClaimClick()
    {
        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
        AllSDKManager.Vibrate();
    }
}
