/*
 * Classifies the screen once by aspect ratio and once by physical diagonal, caching each answer in
 * a static field after the first call.
 */
using UnityEngine;

namespace ZalviRen
{
	public static class RR_ScreenState
	{
		static RR_ScreenState()
		{
			screenSize = EScreenSize.None;
			deviceType = EDeviceType.None;
			maxPhoneSize = 5.5f;
		}
		
		
		public enum EScreenSize
		{
			None	=	0,
			_16to9	=	1,
			_3to2	=	2,
			_4to3	=	3,
		}
		public enum EDeviceType
		{
			None	=	0,
			Phone	=	1,
			Tablet	=	2,
		}
		
	    
        private static EScreenSize screenSize;
        private static EDeviceType deviceType;
		
		private static float maxPhoneSize;

		
        /// <summary>
        /// Swaps width and height so portrait and landscape give the same ratio. Within 0.01 of 3:2
        /// or 4:3 gives those sizes, and every other ratio is reported as 16:9. For example,
        /// 2048x1536 gives 1.333, so _4to3.
        /// </summary>
        public static EScreenSize GetScreenSize()
        {
            if (screenSize != EScreenSize.None)
                return screenSize;

			float w = Screen.width;    
			float h = Screen.height;   
			
			if (w < h)
			{
				float temp 	= 	h;
				h			=	w;
				w			=	temp;
			}
				
			float ratio		=	w	/	h;
	
            if (Mathf.Abs(ratio - (16f/9)) < 0.01f)
            {
                screenSize	=	EScreenSize._16to9;
            }
            else if (Mathf.Abs(ratio - (3f/2)) < 0.01f)
            {
                screenSize	=	EScreenSize._3to2;
            }
			else if (Mathf.Abs(ratio - (4f/3)) < 0.01f)
			{
				screenSize	=	EScreenSize._4to3;
			}
			else if (Mathf.Abs(ratio - (1.6f)) < 0.01f)
			{
				screenSize	=	EScreenSize._16to9;
			}
            else if (Mathf.Abs(ratio - (5f/3)) < 0.01)
            {
			    screenSize	=	EScreenSize._16to9;
            }
            else
            {
			    screenSize	=	EScreenSize._16to9;
            }
				
		    return screenSize;
        }





        /// <summary>
        /// Divides the pixel diagonal by Screen.dpi to get inches, and anything above 5.5 counts as
        /// Tablet. For example, 1536x2048 at 264 dpi is 2560/264, about 9.7, so Tablet.
        /// </summary>
        public static EDeviceType GetDeviceType()
        {
            if (deviceType != EDeviceType.None)
                return deviceType;

            
            float ir		=	Mathf.Sqrt(
            	(float)(Screen.height * Screen.height + Screen.width * Screen.width)) / Screen.dpi;
            	
            	
            if (ir > maxPhoneSize)
            {
                deviceType	=	EDeviceType.Tablet;
            }
            else
            {
                deviceType	=	EDeviceType.Phone;
            }
            
			return deviceType;
        }
	}
}
