/*
 * Works out the screen's physical diagonal in inches from Android display metrics and matches the
 * main camera's aspect ratio against a fixed set of ratios. Awake fills the static width, height
 * and diagonal fields and then stores the matched ratio in the static m_curAspectRatio.
 * isAndroidPhone recomputes the diagonal on its own, but androidDevType only reads whatever
 * androidDevSize last held, so Awake or isAndroidPhone must run before it.
 */
using UnityEngine;

public class DeviceCheckScript : MonoBehaviour {
    

    /// <summary>
    /// Width and height in inches, since pixels divided by dots per inch gives inches.
    /// </summary>
    static float screenWidth;
    static float screenHeight;
    public static double androidDevSize;


    public enum ScreenAspect
    {
        ASPECT_3_2,
        ASPECT_4_3,
        ASPECT_5_3,
        ASPECT_16_9,
        ASPECT_16_10,
        ASPECT_80_47,
        ASPECT_128_69,
        ASPECT_128_75,
        ASPECT_427_240
    };

    /// <summary>
    /// Static, so every instance and scene shares it; until a ratio matches it holds the enum's
    /// first value, ASPECT_3_2.
    /// </summary>
    public static ScreenAspect m_curAspectRatio;


    bool isAspectRatio(int W, int H)
    {
        // The test reduces to W/H minus the camera aspect. For example, 16:9 on an aspect of
        // 1.7778 gives (16 - 16.0002) / 9, about 0.00002, which is within 0.001.
        if (Mathf.Abs((W - Camera.main.aspect * H) / H) <= 0.001f)
            return true;
        return false;

    }

    void Awake()
    {
         screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
         screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
         // Pythagoras on the inch sizes; for example, 3 by 4 inches gives a 5 inch diagonal.
         androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight,2));
        detectAspectRatio();
    }

    public static bool isAndroidPhone()
    {
         screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
         screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
         androidDevSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

             // A diagonal of exactly 6 inches still counts as a phone here.
             if(androidDevSize > 6)
             {
                 return false;
             }

        return true;
    }
    void detectAspectRatio()
    {

        // Each ratio is tested in its own if, with no else, so a later match would overwrite an
        // earlier one. Camera.main must exist when this runs.
        if (isAspectRatio(3, 2))
            m_curAspectRatio = ScreenAspect.ASPECT_3_2;
        if (isAspectRatio(4, 3))
            m_curAspectRatio = ScreenAspect.ASPECT_4_3;
        if (isAspectRatio(5, 3))
            m_curAspectRatio = ScreenAspect.ASPECT_5_3;
        if (isAspectRatio(16, 9))
            m_curAspectRatio = ScreenAspect.ASPECT_16_9;
        if (isAspectRatio(16, 10))
            m_curAspectRatio = ScreenAspect.ASPECT_16_10;
        // A ratio matches within 0.001, less than the gap between any two of them, such as 80:47
        // (1.702) and 128:75 (1.707).
        if (isAspectRatio(80, 47))
            m_curAspectRatio = ScreenAspect.ASPECT_80_47;
        if (isAspectRatio(128, 69))
            m_curAspectRatio = ScreenAspect.ASPECT_128_69;
        if (isAspectRatio(128, 75))
            m_curAspectRatio = ScreenAspect.ASPECT_128_75;
        // If no ratio matches, the previous value is kept.
        if (isAspectRatio(427, 240))
            m_curAspectRatio = ScreenAspect.ASPECT_427_240;
    }

    public static string androidDevType()
    {
            // Bounds are strict, so a diagonal of exactly 6 or 8 inches, or one of 11 or more,
            // falls through to the last branch.
            if (androidDevSize > 6 && androidDevSize < 8)
            {
                return "androidTAB7inches";
            }
            else if (androidDevSize > 8 && androidDevSize < 11)
            {
                return "androidTAB10inches";
            }
            else if (androidDevSize < 6)
            {
                return "androidPhone";
            }
            else
            {
                return "checkforkindle";
            }
    }
    

}
