/*
 * ChangeIcon shows texture id in the slot at index and fires that slot's Open animator trigger,
 * while CloseOrder fires the same slot's Close trigger; index selects matching entries in both
 * arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwapIcon : MonoBehaviour
{
    public RawImage[] _dishIcons = new RawImage[5];
    public Texture[] icons = new Texture[6];
    public Animator[] animators = new Animator[5];

    public void ChangeIcon(int index, int id)
    {
        // With the default array sizes, index must be 0 to 4 and id 0 to 5.
        _dishIcons[index].texture = icons[id];
        animators[index].SetTrigger("Open");
    }

    public void CloseOrder(int index)
    {
        animators[index].SetTrigger("Close");
    }

}
