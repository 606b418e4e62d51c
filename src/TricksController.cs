using UnityEngine;

/*-----------------------------------------------------------------------------
 * TricksController
 * 
 * Class for completing tricks and gathering currency
-----------------------------------------------------------------------------*/
public class TricksController : MonoBehaviour {

    // Instance for quick reference
    public static TricksController Instance;

    [SerializeField]
    private float _FlipCorretFactor = 300.0f;

    private Vector2 _XRotation;
    private float _XChange;

    private Animator _FlipAnimator;
    private Animator _BackFlipAnimator;

    public void RegisterFlipText (Animator anim) {
        _FlipAnimator = anim;
    }
    public void RegisterBackFlipText(Animator anim)
    {
        _BackFlipAnimator = anim;
    }

    // Setup instance and initial values
    void Awake () {
        _XRotation = transform.up;
        Instance = this;
    }

    // Used for flipping
    void FixedUpdate() {
        CheckFlip();
    }

    // Checks to see if player is flipping, and how
    void CheckFlip ()
    {
        Vector2 xNewRotation = transform.up;

        xNewRotation = xNewRotation.normalized;
        _XRotation = _XRotation.normalized;

        float cross = Cross(_XRotation, xNewRotation);
        _XRotation = xNewRotation;

        // Totals only while turning one way; any reversal clears it. Sign counts zero as positive.
        if (Sign (cross) == Sign (_XChange) || _XChange == 0) {
            // For unit vectors the cross product is the sine of the step angle, so this is exact
            // only for steps under 90 degrees.
            float angle = Mathf.Asin (cross) * Mathf.Rad2Deg;
            // A near-still step clears the total, so pausing mid-rotation cancels the trick.
            if (Mathf.Abs (angle) < 0.001f) {
                _XChange = 0;
                return;
            }
            _XChange += angle;
        } else {
            _XChange = 0;
        }

        // Threshold is in degrees, e.g. 60 steps of 5 degrees reach the default 300.
        if (_XChange <= -_FlipCorretFactor)
        {
            _XChange = 0;
            Flip();
        }
        else if (_XChange >= _FlipCorretFactor)
        {
            _XChange = 0;
            BackFlip();
        }
    }

    // Cross product formula
    private float Cross(Vector2 a, Vector2 b) {
        return a.x*b.y - a.y*b.x;
    }

    // After successful flip
    private void Flip()
    {
        // Fails unless RegisterFlipText ran first.
        _FlipAnimator.SetTrigger("Active");
        TotalCurrency.Static.AddCurrency(1);
        SoundController.Instance.playSingleShotSoundFromName("coin", null);
    }
    private void BackFlip()
    {
        _BackFlipAnimator.SetTrigger("Active");
        TotalCurrency.Static.AddCurrency(1);
        SoundController.Instance.playSingleShotSoundFromName("coin", null);
    }

    // Signum function
    bool Sign (float a) {
        return a >= 0;
    }
}
