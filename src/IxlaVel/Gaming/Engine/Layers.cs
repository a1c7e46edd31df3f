/*
 * Names the GameObject layer indices used by the game; 0, 1, 2 and 4 match Unity's built-in
 * layers. A layer mask needs a bit shift, e.g. 1 << TWO_D_OBJECT is 512.
 */
using System;


namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Static class for GameObject Layers constants
    /// </summary>
    [Serializable]
    public static class Layers 
	{
        public const int DEFAULT = 0;

        public const int TRANSPARANT_FX = 1;
        
        public const int IGNORE_RAY_CAST = 2;
        

        public const int RESEVERD1 = 3;

        public const int WATER = 4;
        
        public const int RESEVERD2 = 5;

        public const int RESEVERD3 = 6;
        
        public const int RESEVERD4 = 7;
        
        public const int THREE_D_OBJECT = 8;

        public const int TWO_D_OBJECT = 9;
        
        public const int TWO_D_MAP_OBJECT = 10;

        public const int MESSAGAE_BOX = 11;
	}
}
