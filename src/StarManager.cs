using UnityEngine;

/// <summary>
/// The mission's three stars. Each is earned until something takes it away; MissionDataCollector
/// reads them at mission complete.
/// </summary>
public class StarManager : MonoBehaviour
{
    private bool _starOne = true;
    private bool _starTwo = true;
    private bool _starThree = true;

    public bool StarOneState
    {
        get { return _starOne; }
    }

    public bool StarTwoState
    {
        get { return _starTwo; }
    }

    public bool StarThreeState
    {
        get { return _starThree; }
    }

    /// <summary>
    /// Takes away star 1, 2 or 3; a lost star stays lost.
    /// </summary>
    public void LoseStar(int star)
    {
        switch (star)
        {
            case 1:
                _starOne = false;
                break;
            case 2:
                _starTwo = false;
                break;
            case 3:
                _starThree = false;
                break;
        }
    }
}
