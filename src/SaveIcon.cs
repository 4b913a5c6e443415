/*
 * Marks one of three save slots. The slot object's name is compared with SL.CurrentSave at start
 * and written to it when chosen, and choosing shows this frame and hides the other two.
 */
using UnityEngine;

public class SaveIcon : MonoBehaviour
{
    public SaveLocal SL;
    public GameObject SaveFrameThis;
    public GameObject SaveFrame1;
    public GameObject SaveFrame2;
    public void Start()
    {
        if (SL.CurrentSave == this.name) //при загрузке, если СейвЛокал.ТекущийДоступныйСэйв = СЭЙВ
        {
            SaveFrameThis.SetActive(true);
        }
    }
    public void SavedOn()
    {
        SL.CurrentSave = this.name;
        SaveFrameThis.SetActive(true);
        SaveFrame1.SetActive(false);
        SaveFrame2.SetActive(false);

    }
}
