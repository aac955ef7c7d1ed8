using DG.Tweening;
using UnityEngine;

/// <summary>
/// One character of the Duanan question. The prefab carries four under node_play/node_cell.
/// </summary>
public class CellDuananQuestion : UIUtilBase
{
    private string color_red = "#C12C2C";
    private string color_black = "#282828";

    private bool isEmpty;

    /// <summary>
    /// The blanked cell starts without text until InputEmpty writes the chosen character.
    /// </summary>
    public void Init(int index, string word, bool isEmpty)
    {
        this.isEmpty = isEmpty;
        Util.Get("text_word").Text.text = isEmpty ? "" : word;
        Util.Get("text_word").Text.color = Tool.HexadecimalToColor(color_black);
    }

    public void InputEmpty(string word)
    {
        Util.Get("text_word").Text.text = word;
    }

    public void PlayAnim()
    {
        transform.DOKill();
        transform.DOScale(new Vector3(1.2f, 1.2f), 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    /// <summary>
    /// Only the filled-in blank turns red; every cell shakes.
    /// </summary>
    public void Wrong()
    {
        if (isEmpty)
        {
            Util.Get("text_word").Text.color = Tool.HexadecimalToColor(color_red);
        }
        transform.DOKill();
        transform.DOBlendableLocalMoveBy(new Vector3(-2, 0), 0.05f).SetLoops(6, LoopType.Yoyo);
    }
}
