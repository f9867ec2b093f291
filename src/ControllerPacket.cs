using UnityEngine;

/// <summary>
/// Controller packet class, used to hold states of controllers for networking
/// </summary>
public class ControllerPacket
{
    public float leftStickX;  //axis
    public float leftStickY;  //axis
    
    public float rightStickX; //axis
    public float rightStickY; //axis
    
    /// <summary>
    /// Starts false on each new packet, so a sender must set it explicitly.
    /// </summary>
    public bool leftAsDown = false; // left analog as down or up
    public bool rightAsDown = false; // right analog as down or up

    public bool butX; //button
    public bool butY;  //button
    public bool butA;  //button
    public bool butB;  //button
    
    public bool up; //button
    public bool down;  //button
    public bool left;  //button
    public bool right;  //button
    
    public bool leftTop;  //button
    /// <summary>
    /// The trigger is analog and stored as a float, while the bumper above is a plain bool.
    /// </summary>
    public float leftTrigger;
    
    public bool rightTop;  //button
    public float rightTrigger;

    public bool pause;
   
    /// <summary>
    /// Returns a copy of the packet
    /// </summary>
    /// <returns></returns>
    public ControllerPacket Copy()
    {
        // MemberwiseClone makes a shallow copy, which here copies every value because all fields
        // are floats and bools.
        return (ControllerPacket)this.MemberwiseClone();
    }
}
