/*
 * Stores numbers as a value plus an offset that is recomputed from Time.frameCount and the old
 * offset on every set, so memory never holds the plain value; the getters subtract the offset
 * back.
 */
using UnityEngine;

public struct SafeBoolean{
    
    int modValue;
    int offset;
    public bool Value {
      get { return (modValue-offset)>0; }
      set { modValue = (value?1:0)+(offset=Time.frameCount-offset); }
    }
}

public struct SafeInt{
    
    int modValue;
    int offset;
    public int Value {
      get { return modValue-offset; }
      set { modValue = value+(offset=Time.frameCount-offset<<2); }
    }
}

public struct SafeFloat{
    
    float modValue;
    float offset;
    public float Value {
      get { return modValue-offset; }
      set { modValue = value+(offset=0.001f*((Time.frameCount<<1)-offset)); }
    }
}
