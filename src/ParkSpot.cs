/*
 * Judges how a car is parked in this spot from trigger contacts and drives a ParkTimer and the
 * spot's colours to match. While a Car stays inside, a good park needs every ParkHitBox triggered
 * and the car's root facing along the spot's forward; a good park starts the timer, and anything
 * else turns the spot yellow. When the car leaves, the spot turns red, the timer stops and the
 * parking text shows. When the timer finishes, the objective is set to complete.
 */
using UnityEngine;

public class ParkSpot : MissionObjective
{
    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;
    public ParkHitBox[] ParkHitBox;
    public MeshRenderer[] meshRenderer;
    public GameObject ParkingText;

    protected ParkTimer timer;
    

    protected virtual void OnTriggerStay(Collider other)
    {
        if(other.tag == "Car")
        {
            // One untriggered hit box means the car is not fully inside. That counts as bad
            // parking but not as the wrong direction, so a countdown already running goes on.
            foreach (ParkHitBox hitBox in ParkHitBox)
            {
                if (!hitBox.isTriggerd)
                {
                    BadParked(other, false);
                    return;
                }
            }
            
            
            // Both forward vectors are unit length, so their dot product is the cosine of the
            // angle between them; 0.9 allows about 25 degrees either way.
            if(Vector3.Dot(other.transform.root.forward, transform.forward) > 0.9f)
            {
                GoodParked(other);
            }
            else
            {
                BadParked(other, true);
            }
            
        }
    }

    public override void Awake()
    {
        timer = GetComponent<ParkTimer>();
        if (timer != null)
        {
            // Parking is done when the countdown of a well-parked car runs out.
            timer.onComplete = SetToComplete;
        }
        // The spot starts as not parked, which needs ParkingText to be assigned by Awake.
        NotParked();
    }

    private void OnEnable()
    {
        // On enable, only the colours are reset; the timer and the parking text are left as they
        // are.
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1.0f);

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car")
        {
            // Any Car collider that exits resets the spot, even if another Car collider is still
            // inside.
            NotParked();
        }
    }

    protected virtual void OnDrawGizmos()
    {
        
        // Draws an arrow along the spot's forward and a 2 by 1 by 4 box raised half its height.
        DebugExtension.DrawArrow(transform.position, transform.rotation * Vector3.forward, Color.green);
        var cubeSpawn = transform.position + new Vector3(0, .5f, 0);
        var cubeRotation = transform.rotation;
        var cubeMatrix = Matrix4x4.TRS(cubeSpawn, cubeRotation, Vector3.one);
        DebugExtension.DebugLocalCube(cubeMatrix, new Vector3(2, 1, 4), Color.green);
    }
    
    public void SetParkSpotColor(Color color)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer item in meshRenderer)
            {
                item.material.SetColor("_Color", color);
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
                item.material.SetColor("_Color3", silouette * aplha);
            }
        }
    }

    protected virtual void GoodParked(Collider other)
    {
        SetParkSpotColor(goodParkedColor);
        ParkingText.SetActive(false);
        // The isCounting check stops repeated stay calls from restarting the countdown.
        if (timer != null && !timer.isCounting)
        {
            timer.StartTimer();            
        }
    }

    protected virtual void BadParked(Collider other, bool wrongDirection)
    {
        if(timer != null && wrongDirection)
        {
            // Only a wrong direction stops the countdown; a car that is not fully inside leaves it
            // running.
            timer.WrongParking();
        }
        
        SetParkSpotColor(badParkedColor);
        ParkingText.SetActive(false);
    }

    protected virtual void NotParked()
    {
        if (timer != null)
        {
            timer.StopTimer();
        }
        SetParkSpotColor(notParkedColor);
        ParkingText.SetActive(true);
    }

    protected override void SetDescription()
    {
        
    }
}
