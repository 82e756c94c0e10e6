/*
 * Each frame, moves this object across its local X and Z plane from two UI sliders and keeps its
 * height.
 */
using UnityEngine;
using UnityEngine.UI;


public class TestTerrainDeforamtion : MonoBehaviour
{
    public Slider vertSlider;
    public Slider horizSlider;


    void Update()
    {
        transform.localPosition = new Vector3(horizSlider.value, transform.localPosition.y, vertSlider.value);
    }

}
