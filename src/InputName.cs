using UnityEngine;

/// <summary>
/// Copies the text of uiLabel into textMesh every frame, so textMesh always shows what was last
/// typed. Both labels must be assigned.
/// </summary>
public class InputName : MonoBehaviour
{
    /// <summary>	 
    /// 文字を表示するUILabelのコンポーネント	 
    /// </summary>	 
    public UILabel textMesh;	 
    /// <summary>	 
    /// 入力された文字列を持つUILabel	 
    /// </summary>	 
    public UILabel uiLabel;	 
    // Use this for initialization	 
    void Start ()
    {	
    }	 
    // Update is called once per frame	 
    void Update ()
    {	 
        //文字を表示します。	 
        UpdateInput();
    } 
    /// <summary>	 
    /// 入力された文字をtextMeshに反映	 
    /// </summary>	 
    private void UpdateInput()
    { 
        //textMeshにuiLabelの文字列を入れる。	 
        textMesh.text = uiLabel.text;
    }
}
