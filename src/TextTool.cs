/*
 * Pairs a Text with a sibling named after it plus "Copy", found under the same parent in Awake.
 * The copy is shown when this component is enabled and hidden when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文字管理 利用空间组来做 一个阴影
/// </summary>
public class TextTool : MonoBehaviour
{
    private Text copyText;

    private Text text;
    
	void Awake ()
	{
	    text = transform.GetComponent<Text>();
	    copyText = GameTools.FindComponent<Text>(transform.parent, text.name + "Copy");
	}

    private void Start()
    {
        
    }

    private void OnEnable()
    {
        copyText.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        copyText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
