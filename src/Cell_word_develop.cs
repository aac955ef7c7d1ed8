/*
 * Pooled cell that only shows its index in text_index.
 */
using UnityEngine;

[BindPrefabV(Paths.CELL_WORD_DEV_PATH)]
public class Cell_word_develop : PoolBase
{
    public void Init(int index)
    {
        Util.Get("text_index").Text.text = index.ToString();
    }
}
