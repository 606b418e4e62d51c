/*
 * On Start, registers this object's Animator with the TricksController singleton, as back-flip
 * text if BackFlip is set and otherwise as flip text.
 */
using UnityEngine;

public class FlipAnimationController : MonoBehaviour
{
    #region InnerVariables
    public bool BackFlip;
    #endregion
    void Start ()
    {
        if (BackFlip)
            TricksController.Instance.RegisterBackFlipText(GetComponent<Animator>());
        else
            TricksController.Instance.RegisterFlipText(GetComponent<Animator>());

    }
	
	
}
