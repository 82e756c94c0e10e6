using UnityEngine;

/// <summary>
/// Binds failures to the stars they cost. Gates[0] is the gate bound to star one, Gates[1] to star
/// two, Gates[2] to star three; BinderEvents hands failed gates to StarFailed. Stars are counted
/// from one.
/// </summary>
public class StarRewardBinder : MonoBehaviour
{
    public BoolGateBase[] Gates = new BoolGateBase[3];

    private StarManager _starManager;

    /// <summary>
    /// Takes away every star bound to the failed gate; a gate bound to no star costs nothing.
    /// </summary>
    public void StarFailed(BoolGateBase gate)
    {
        for (int i = 0; i < Gates.Length; i++)
        {
            if (gate != null && Gates[i] == gate)
            {
                SetstarStatusToFalse(i + 1);
            }
        }
    }

    /// <summary>
    /// For failures that come from no gate, such as a crane load hit too hard.
    /// </summary>
    public void StarFailedNonBoolGate(int star)
    {
        SetstarStatusToFalse(star);
    }

    public void SetstarStatusToFalse(int star)
    {
        if (_starManager == null)
        {
            _starManager = FindObjectOfType<StarManager>();
        }

        if (_starManager != null)
        {
            _starManager.LoseStar(star);
        }
    }
}
