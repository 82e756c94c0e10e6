/*
 * Shows a parking spot's state by tinting the materials of a set of mesh renderers, with green,
 * yellow and red as the defaults for good, bad and none. Each state override sets the colour and
 * then reports the state through the base event. The good and bad states also hide the parking
 * text. On enable, the spot is reset to the none colour and a full-strength silhouette.
 */
using UnityEngine;

public class MeshRendererStateShow : BaseStateShow
{
    public MeshRenderer[] meshRenderer;
    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;
    public GameObject ParkingText;

    private void OnEnable()
    {
        // This reset raises no OnShowStateChanged and leaves ParkingText as it is.
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1.0f);
    }

    public override void NoneState(params object[] parameters)
    {
            SetParkSpotColor(notParkedColor);
            ShowStateChanged(ShowState.None);
    }

    public override void BadState(params object[] parameters)
    {
            SetParkSpotColor(badParkedColor);
            // ParkingText must be assigned for this to run; NoneState does not touch it.
            ParkingText.SetActive(false);
            ShowStateChanged(ShowState.Bad);
    }

    public override void GoodState(params object[] parameters)
    {
            SetParkSpotColor(goodParkedColor);
            ParkingText.SetActive(false);
            ShowStateChanged(ShowState.Good);
    }

    public void SetParkSpotColor(Color color)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer item in meshRenderer)
            {
                // Each renderer's own material is changed, so spots sharing a material keep their
                // own colour.
                item.material.SetColor("_Color", color);
                // _Color3 is set here too, so calling this after SetParkSpotSilouette overwrites
                // the silhouette.
                item.material.SetColor("_Color2", color);
                item.material.SetColor("_Color3", color);
            }
        }
    }
    public void SetParkSpotSilouette(Color silouette, float aplha)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer item in meshRenderer)
            {
                // Only _Color3 changes. Multiplying a Color scales all four channels, alpha
                // included, so aplha 0.5 on red (1,0,0,1) gives (0.5,0,0,0.5).
                item.material.SetColor("_Color3", silouette * aplha);
            }
        }
    }
}
