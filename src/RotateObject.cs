/*
 * Spins the object on the enabled axes at a rate that drifts up and down within plus or minus
 * speed, flipping the drift direction after a random number of frames.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObject : MonoBehaviour
{
    public float speed;
    
    public bool x;
    
    public bool y;
    
    public bool z;
    
    public float variation;
    
    public int ctd;
    
    public bool esquerda;
    
    public int qtde;
    
    public float subtrator;
    
    public RotateObject()
    {
        this.speed = 2;
    }
    
    public virtual void Start()
    {
        this.variation = this.speed * 2f;
        this.esquerda = true;
        this.qtde = UnityEngine.Random.Range(0, 360);
    }
    
    public virtual void Update()
    {
        this.ctd++;
        // The flip comes after 0 to 359 frames, since the integer Range excludes 360. A draw of 0
        // flips again on the next frame.
        if (this.ctd >= this.qtde)
        {
            this.esquerda = !this.esquerda;
            this.qtde = UnityEngine.Random.Range(0, 360);
            this.ctd = 0;
        }
        // The rate rises 0.2 per frame but falls 0.3.
        this.subtrator = this.esquerda ? this.subtrator + 0.2f : this.subtrator - 0.3f;
        // Clamps to [-speed, speed]. With speed 2, 2.1 becomes 2 and -2.3 becomes -2.
        this.subtrator = !(!(this.subtrator >= 0) && !(this.subtrator >= -this.speed)) ? this.subtrator <= this.speed ? this.subtrator : this.speed : -this.speed;
        // Each enabled axis turns subtrator degrees per second.
        this.transform.Rotate(new Vector3(!this.x ? 0 : 1, !this.y ? 0 : 1, !this.z ? 0 : 1) * UnityEngine.Time.deltaTime * this.subtrator);
    }
}
