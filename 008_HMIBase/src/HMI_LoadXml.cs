/*
 * Reads widget definitions from one XML file per visual style, then overwrites style fields so
 * each style always shows the same colors, whatever the file contains. Each public loader follows
 * the same path: it joins folderName with a fixed file name and passes that to LoadFromXml, which
 * resolves it against the application base directory and deserializes it. The result goes into the
 * caller's ref variable, and when the root and its item list are both present, each item is edited
 * in place. The chart and log-table loaders also rebuild runtime collections (tag name lists,
 * tag-keyed dictionaries, datasets or rows) from the XML-bound sub-objects. The class has no
 * fields, so the loaders do not depend on each other and can be called in any order.
 */
using System;
using System.Linq;

namespace HMI_Base
{
    /// <summary>
    /// Every loader is static and returns its result only through a ref parameter. The caller's
    /// previous object is always replaced by what LoadFromXml returned, even when that result is
    /// null or holds no items.
    /// </summary>
    public class HMI_LoadXml
    {
        /*
         * HMI_ButtonCircle 버튼
         */
        public static void Load_HMI_ButtonCircleGreen_Xml(string folderName, ref HMI_ButtonCircleGreen_Xml hmiButtonCircleGreenXml)
        {
            // For folderName "Config" this reads BaseDirectory/Config/HMI_ButtonCircleGreen.xml.
            // The forward slash is part of the string literal, and Path.Combine in LoadFromXml
            // accepts it as a separator.
            hmiButtonCircleGreenXml = LoadFromXml<HMI_ButtonCircleGreen_Xml>(folderName + "/HMI_ButtonCircleGreen.xml");
            // Styling runs only when both the root and its list are non-null. Otherwise the method
            // ends with the loaded root, possibly null, in the caller's variable and no item
            // changed.
            if (hmiButtonCircleGreenXml != null && hmiButtonCircleGreenXml.HMI_ButtonCircleGreens != null)
            {
                // Items are changed in place, so the objects the caller now holds carry the forced
                // values. Any ForeColor, BackColor or Height written in the XML for these entries
                // is discarded.
                foreach (var item in hmiButtonCircleGreenXml.HMI_ButtonCircleGreens)
                {
                    item.ForeColor = "black";
                    item.BackColor = "green";
                    // Height is copied from Width so a circle sits in a square box. An entry with
                    // Width 60 and Height 40 ends up 60 by 60.
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Same flow as the green circle loader: forced colors, then Height taken from Width. Only
        /// the background value differs.
        /// </summary>
        public static void Load_HMI_ButtonCircleRed_Xml(string folderName, ref HMI_ButtonCircleRed_Xml hmiButtonCircleRedXml)
        {
            hmiButtonCircleRedXml = LoadFromXml<HMI_ButtonCircleRed_Xml>(folderName + "/HMI_ButtonCircleRed.xml");
            if (hmiButtonCircleRedXml != null && hmiButtonCircleRedXml.HMI_ButtonCircleReds != null)
            {
                foreach (var item in hmiButtonCircleRedXml.HMI_ButtonCircleReds)
                {
                    item.ForeColor = "black";
                    item.BackColor = "red";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Same as the green and red circle loaders, except the background is a hex color string
        /// rather than a color name.
        /// </summary>
        public static void Load_HMI_ButtonCircleRoyalblue_Xml(string folderName, ref HMI_ButtonCircleRoyalblue_Xml hmiButtonCircleRoyalblueXml)
        {
            hmiButtonCircleRoyalblueXml = LoadFromXml<HMI_ButtonCircleRoyalblue_Xml>(folderName + "/HMI_ButtonCircleRoyalblue.xml");
            if (hmiButtonCircleRoyalblueXml != null && hmiButtonCircleRoyalblueXml.HMI_ButtonCircleRoyalblues != null)
            {
                foreach (var item in hmiButtonCircleRoyalblueXml.HMI_ButtonCircleRoyalblues)
                {
                    item.ForeColor = "black";
                    item.BackColor = "#008DDD";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Unlike the three circle loaders above, this one sets the text color to white rather than
        /// black. Squaring works the same way.
        /// </summary>
        public static void Load_HMI_ButtonCircleOrange_Xml(string folderName, ref HMI_ButtonCircleOrange_Xml hmiButtonCircleOrangeXml)
        {
            hmiButtonCircleOrangeXml = LoadFromXml<HMI_ButtonCircleOrange_Xml>(folderName + "/HMI_ButtonCircleOrange.xml");
            if (hmiButtonCircleOrangeXml != null && hmiButtonCircleOrangeXml.HMI_ButtonCircleOranges != null)
            {
                foreach (var item in hmiButtonCircleOrangeXml.HMI_ButtonCircleOranges)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#FF6600";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// This is the only circle button loader that also sets BackColorOver, a second background
        /// string kept next to BackColor. The other circle loaders leave that field as read from
        /// the XML.
        /// </summary>
        public static void Load_HMI_ButtonCircleDarkblueOver_Xml(string folderName, ref HMI_ButtonCircleDarkblueOver_Xml hmiButtonCircleDarkblueOverXml)
        {
            hmiButtonCircleDarkblueOverXml = LoadFromXml<HMI_ButtonCircleDarkblueOver_Xml>(folderName + "/HMI_ButtonCircleDarkblueOver.xml");
            if (hmiButtonCircleDarkblueOverXml != null && hmiButtonCircleDarkblueOverXml.HMI_ButtonCircleDarkblueOvers != null)
            {
                foreach (var item in hmiButtonCircleDarkblueOverXml.HMI_ButtonCircleDarkblueOvers)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#1b2538";
                    item.BackColorOver = "#A9BDE2";
                    // Squared in the same way as the other circle buttons, so the rendered size
                    // depends only on Width.
                    item.Height = item.Width;
                }
            }
        }
        /* //HMI_ButtonCircle */


        /*
         * HMI_ButtonLampTglCircle 버튼
         */
        public static void Load_HMI_ButtonLampTglCircleGreen_Xml(string folderName, ref HMI_ButtonLampTglCircleGreen_Xml hmiButtonLampTglCircleGreenXml)
        {
            // Toggle lamp buttons carry three color pairs: the base ForeColor/BackColor plus _OFF
            // and _ON versions of each. All six are set here, so no state has a color that comes
            // from the XML.
            hmiButtonLampTglCircleGreenXml = LoadFromXml<HMI_ButtonLampTglCircleGreen_Xml>(folderName + "/HMI_ButtonLampTglCircleGreen.xml");
            if (hmiButtonLampTglCircleGreenXml != null && hmiButtonLampTglCircleGreenXml.HMI_ButtonLampTglCircleGreens != null)
            {
                foreach (var item in hmiButtonLampTglCircleGreenXml.HMI_ButtonLampTglCircleGreens)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "green";
                    item.BackColor_OFF = "rgba(3, 56, 0, 100)";
                    item.BackColor_ON = "rgba(0, 175, 80, 100)";
                    // Same squaring rule as the plain circle buttons: Height takes the value of
                    // Width, and any XML Height is lost.
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Red toggle circle: the same six color fields as the green version, with red-family
        /// values for BackColor, BackColor_OFF and BackColor_ON, and the same squaring.
        /// </summary>
        public static void Load_HMI_ButtonLampTglCircleRed_Xml(string folderName, ref HMI_ButtonLampTglCircleRed_Xml hmiButtonLampTglCircleRedXml)
        {
            hmiButtonLampTglCircleRedXml = LoadFromXml<HMI_ButtonLampTglCircleRed_Xml>(folderName + "/HMI_ButtonLampTglCircleRed.xml");
            if (hmiButtonLampTglCircleRedXml != null && hmiButtonLampTglCircleRedXml.HMI_ButtonLampTglCircleReds != null)
            {
                foreach (var item in hmiButtonLampTglCircleRedXml.HMI_ButtonLampTglCircleReds)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "red";
                    item.BackColor_OFF = "rgba(85, 0, 0, 100)";
                    item.BackColor_ON = "rgba(255, 0, 0, 100)";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Blue toggle circle: same structure again. Only the three background strings differ from
        /// the green and red loaders.
        /// </summary>
        public static void Load_HMI_ButtonLampTglCircleBlue_Xml(string folderName, ref HMI_ButtonLampTglCircleBlue_Xml hmiButtonLampTglCircleBlueXml)
        {
            hmiButtonLampTglCircleBlueXml = LoadFromXml<HMI_ButtonLampTglCircleBlue_Xml>(folderName + "/HMI_ButtonLampTglCircleBlue.xml");
            if (hmiButtonLampTglCircleBlueXml != null && hmiButtonLampTglCircleBlueXml.HMI_ButtonLampTglCircleBlues != null)
            {
                foreach (var item in hmiButtonLampTglCircleBlueXml.HMI_ButtonLampTglCircleBlues)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "blue";
                    item.BackColor_OFF = "rgba(0, 0, 150, 100)";
                    item.BackColor_ON = "rgba(0, 100, 255, 100)";
                    item.Height = item.Width;
                }
            }
        }
        /* //HMI_ButtonLampTglCircle */


        /*
         * HMI_ButtonLampTglRect 버튼
         */
        public static void Load_HMI_ButtonLampTglRectGreen_Xml(string folderName, ref HMI_ButtonLampTglRectGreen_Xml hmiButtonLampTglRectGreenXml)
        {
            // The rectangular toggle loaders set the same six color fields as the circular toggle
            // of the same color. They leave Width and Height exactly as read, so a rectangle keeps
            // whatever aspect ratio the XML gives it.
            hmiButtonLampTglRectGreenXml = LoadFromXml<HMI_ButtonLampTglRectGreen_Xml>(folderName + "/HMI_ButtonLampTglRectGreen.xml");
            if (hmiButtonLampTglRectGreenXml != null && hmiButtonLampTglRectGreenXml.HMI_ButtonLampTglRectGreens != null)
            {
                foreach (var item in hmiButtonLampTglRectGreenXml.HMI_ButtonLampTglRectGreens)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "green";
                    item.BackColor_OFF = "rgba(3, 56, 0, 100)";
                    item.BackColor_ON = "rgba(0, 175, 80, 100)";
                }
            }
        }
        /// <summary>
        /// Red rectangular toggle: the color values match the red circle toggle, and there is no
        /// size change.
        /// </summary>
        public static void Load_HMI_ButtonLampTglRectRed_Xml(string folderName, ref HMI_ButtonLampTglRectRed_Xml hmiButtonLampTglRectRedXml)
        {
            hmiButtonLampTglRectRedXml = LoadFromXml<HMI_ButtonLampTglRectRed_Xml>(folderName + "/HMI_ButtonLampTglRectRed.xml");
            if (hmiButtonLampTglRectRedXml != null && hmiButtonLampTglRectRedXml.HMI_ButtonLampTglRectReds != null)
            {
                foreach (var item in hmiButtonLampTglRectRedXml.HMI_ButtonLampTglRectReds)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "red";
                    item.BackColor_OFF = "rgba(85, 0, 0, 100)";
                    item.BackColor_ON = "rgba(255, 0, 0, 100)";
                }
            }
        }
        /// <summary>
        /// Blue rectangular toggle: the color values match the blue circle toggle, and there is no
        /// size change.
        /// </summary>
        public static void Load_HMI_ButtonLampTglRectBlue_Xml(string folderName, ref HMI_ButtonLampTglRectBlue_Xml hmiButtonLampTglRectBlueXml)
        {
            hmiButtonLampTglRectBlueXml = LoadFromXml<HMI_ButtonLampTglRectBlue_Xml>(folderName + "/HMI_ButtonLampTglRectBlue.xml");
            if (hmiButtonLampTglRectBlueXml != null && hmiButtonLampTglRectBlueXml.HMI_ButtonLampTglRectBlues != null)
            {
                foreach (var item in hmiButtonLampTglRectBlueXml.HMI_ButtonLampTglRectBlues)
                {
                    item.ForeColor = "white";
                    item.ForeColor_OFF = "Gray";
                    item.ForeColor_ON = "White";
                    item.BackColor = "blue";
                    item.BackColor_OFF = "rgba(0, 0, 150, 100)";
                    item.BackColor_ON = "rgba(0, 100, 255, 100)";
                }
            }
        }
        /* //HMI_ButtonLampTglRect */


        /*
         * HMI_ButtonLinkCircle 버튼
         */
        public static void Load_HMI_ButtonLinkCircleGreen_Xml(string folderName, ref HMI_ButtonLinkCircleGreen_Xml hmiButtonLinkCircleGreenXml)
        {
            // The link circle loaders mirror the plain circle button loaders field for field: the
            // same text and background per color and the same Height-from-Width squaring. Only the
            // type and file name differ.
            hmiButtonLinkCircleGreenXml = LoadFromXml<HMI_ButtonLinkCircleGreen_Xml>(folderName + "/HMI_ButtonLinkCircleGreen.xml");
            if (hmiButtonLinkCircleGreenXml != null && hmiButtonLinkCircleGreenXml.HMI_ButtonLinkCircleGreens != null)
            {
                foreach (var item in hmiButtonLinkCircleGreenXml.HMI_ButtonLinkCircleGreens)
                {
                    item.ForeColor = "black";
                    item.BackColor = "green";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Red link circle: black text on red, squared.
        /// </summary>
        public static void Load_HMI_ButtonLinkCircleRed_Xml(string folderName, ref HMI_ButtonLinkCircleRed_Xml hmiButtonLinkCircleRedXml)
        {
            hmiButtonLinkCircleRedXml = LoadFromXml<HMI_ButtonLinkCircleRed_Xml>(folderName + "/HMI_ButtonLinkCircleRed.xml");
            if (hmiButtonLinkCircleRedXml != null && hmiButtonLinkCircleRedXml.HMI_ButtonLinkCircleReds != null)
            {
                foreach (var item in hmiButtonLinkCircleRedXml.HMI_ButtonLinkCircleReds)
                {
                    item.ForeColor = "black";
                    item.BackColor = "red";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Royal blue link circle: black text on the hex background shared with the other royal
        /// blue loaders, squared.
        /// </summary>
        public static void Load_HMI_ButtonLinkCircleRoyalblue_Xml(string folderName, ref HMI_ButtonLinkCircleRoyalblue_Xml hmiButtonLinkCircleRoyalblueXml)
        {
            hmiButtonLinkCircleRoyalblueXml = LoadFromXml<HMI_ButtonLinkCircleRoyalblue_Xml>(folderName + "/HMI_ButtonLinkCircleRoyalblue.xml");
            if (hmiButtonLinkCircleRoyalblueXml != null && hmiButtonLinkCircleRoyalblueXml.HMI_ButtonLinkCircleRoyalblues != null)
            {
                foreach (var item in hmiButtonLinkCircleRoyalblueXml.HMI_ButtonLinkCircleRoyalblues)
                {
                    item.ForeColor = "black";
                    item.BackColor = "#008DDD";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Orange link circle: white text on the orange hex value shared with the other orange
        /// loaders, squared.
        /// </summary>
        public static void Load_HMI_ButtonLinkCircleOrange_Xml(string folderName, ref HMI_ButtonLinkCircleOrange_Xml hmiButtonLinkCircleOrangeXml)
        {
            hmiButtonLinkCircleOrangeXml = LoadFromXml<HMI_ButtonLinkCircleOrange_Xml>(folderName + "/HMI_ButtonLinkCircleOrange.xml");
            if (hmiButtonLinkCircleOrangeXml != null && hmiButtonLinkCircleOrangeXml.HMI_ButtonLinkCircleOranges != null)
            {
                foreach (var item in hmiButtonLinkCircleOrangeXml.HMI_ButtonLinkCircleOranges)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#FF6600";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Dark blue link circle: like the dark blue circle button, it also sets BackColorOver and
        /// squares the size.
        /// </summary>
        public static void Load_HMI_ButtonLinkCircleDarkblueOver_Xml(string folderName, ref HMI_ButtonLinkCircleDarkblueOver_Xml hmiButtonLinkCircleDarkblueOverXml)
        {
            hmiButtonLinkCircleDarkblueOverXml = LoadFromXml<HMI_ButtonLinkCircleDarkblueOver_Xml>(folderName + "/HMI_ButtonLinkCircleDarkblueOver.xml");
            if (hmiButtonLinkCircleDarkblueOverXml != null && hmiButtonLinkCircleDarkblueOverXml.HMI_ButtonLinkCircleDarkblueOvers != null)
            {
                foreach (var item in hmiButtonLinkCircleDarkblueOverXml.HMI_ButtonLinkCircleDarkblueOvers)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#1b2538";
                    item.BackColorOver = "#A9BDE2";
                    item.Height = item.Width;
                }
            }
        }
        /* //HMI_ButtonLinkCircle */


        /*
         * HMI_ButtonLinkRect 버튼
         */
        public static void Load_HMI_ButtonLinkRectGreen_Xml(string folderName, ref HMI_ButtonLinkRectGreen_Xml hmiButtonLinkRectGreenXml)
        {
            // Link rectangle loaders set text and background colors only. Size fields keep their
            // XML values.
            hmiButtonLinkRectGreenXml = LoadFromXml<HMI_ButtonLinkRectGreen_Xml>(folderName + "/HMI_ButtonLinkRectGreen.xml");
            if (hmiButtonLinkRectGreenXml != null && hmiButtonLinkRectGreenXml.HMI_ButtonLinkRectGreens != null)
            {
                foreach (var item in hmiButtonLinkRectGreenXml.HMI_ButtonLinkRectGreens)
                {
                    item.ForeColor = "black";
                    item.BackColor = "green";
                }
            }
        }
        /// <summary>
        /// Red link rectangle: black text on red, no size change.
        /// </summary>
        public static void Load_HMI_ButtonLinkRectRed_Xml(string folderName, ref HMI_ButtonLinkRectRed_Xml hmiButtonLinkRectRedXml)
        {
            hmiButtonLinkRectRedXml = LoadFromXml<HMI_ButtonLinkRectRed_Xml>(folderName + "/HMI_ButtonLinkRectRed.xml");
            if (hmiButtonLinkRectRedXml != null && hmiButtonLinkRectRedXml.HMI_ButtonLinkRectReds != null)
            {
                foreach (var item in hmiButtonLinkRectRedXml.HMI_ButtonLinkRectReds)
                {
                    item.ForeColor = "black";
                    item.BackColor = "red";
                }
            }
        }
        /// <summary>
        /// Royal blue link rectangle: black text on the shared hex background.
        /// </summary>
        public static void Load_HMI_ButtonLinkRectRoyalblue_Xml(string folderName, ref HMI_ButtonLinkRectRoyalblue_Xml hmiButtonLinkRectRoyalblueXml)
        {
            hmiButtonLinkRectRoyalblueXml = LoadFromXml<HMI_ButtonLinkRectRoyalblue_Xml>(folderName + "/HMI_ButtonLinkRectRoyalblue.xml");
            if (hmiButtonLinkRectRoyalblueXml != null && hmiButtonLinkRectRoyalblueXml.HMI_ButtonLinkRectRoyalblues != null)
            {
                foreach (var item in hmiButtonLinkRectRoyalblueXml.HMI_ButtonLinkRectRoyalblues)
                {
                    item.ForeColor = "black";
                    item.BackColor = "#008DDD";
                }
            }
        }
        /// <summary>
        /// Orange link rectangle: white text on the shared orange hex value.
        /// </summary>
        public static void Load_HMI_ButtonLinkRectOrange_Xml(string folderName, ref HMI_ButtonLinkRectOrange_Xml hmiButtonLinkRectOrangeXml)
        {
            hmiButtonLinkRectOrangeXml = LoadFromXml<HMI_ButtonLinkRectOrange_Xml>(folderName + "/HMI_ButtonLinkRectOrange.xml");
            if (hmiButtonLinkRectOrangeXml != null && hmiButtonLinkRectOrangeXml.HMI_ButtonLinkRectOranges != null)
            {
                foreach (var item in hmiButtonLinkRectOrangeXml.HMI_ButtonLinkRectOranges)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#FF6600";
                }
            }
        }
        /// <summary>
        /// Dark blue link rectangle: also sets BackColorOver, matching the circular dark blue
        /// loaders but without squaring.
        /// </summary>
        public static void Load_HMI_ButtonLinkRectDarkblueOver_Xml(string folderName, ref HMI_ButtonLinkRectDarkblueOver_Xml hmiButtonLinkRectDarkblueOverXml)
        {
            hmiButtonLinkRectDarkblueOverXml = LoadFromXml<HMI_ButtonLinkRectDarkblueOver_Xml>(folderName + "/HMI_ButtonLinkRectDarkblueOver.xml");
            if (hmiButtonLinkRectDarkblueOverXml != null && hmiButtonLinkRectDarkblueOverXml.HMI_ButtonLinkRectDarkblueOvers != null)
            {
                foreach (var item in hmiButtonLinkRectDarkblueOverXml.HMI_ButtonLinkRectDarkblueOvers)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#1b2538";
                    item.BackColorOver = "#A9BDE2";
                }
            }
        }
        /* //HMI_ButtonLinkRect */



        /*
         * HMI_ButtonRect 버튼
         */
        public static void Load_HMI_ButtonRectGreen_Xml(string folderName, ref HMI_ButtonRectGreen_Xml hmiButtonRectGreenXml)
        {
            // Plain rectangle buttons: only ForeColor and BackColor are forced. Every other field,
            // including size, comes from the XML.
            hmiButtonRectGreenXml = LoadFromXml<HMI_ButtonRectGreen_Xml>(folderName + "/HMI_ButtonRectGreen.xml");
            if (hmiButtonRectGreenXml != null && hmiButtonRectGreenXml.HMI_ButtonRectGreens != null)
            {
                foreach (var item in hmiButtonRectGreenXml.HMI_ButtonRectGreens)
                {
                    item.ForeColor = "black";
                    item.BackColor = "green";
                }
            }
        }
        /// <summary>
        /// Red rectangle button: black text on red.
        /// </summary>
        public static void Load_HMI_ButtonRectRed_Xml(string folderName, ref HMI_ButtonRectRed_Xml hmiButtonRectRedXml)
        {
            hmiButtonRectRedXml = LoadFromXml<HMI_ButtonRectRed_Xml>(folderName + "/HMI_ButtonRectRed.xml");
            if (hmiButtonRectRedXml != null && hmiButtonRectRedXml.HMI_ButtonRectReds != null)
            {
                foreach (var item in hmiButtonRectRedXml.HMI_ButtonRectReds)
                {
                    item.ForeColor = "black";
                    item.BackColor = "red";
                }
            }
        }
        /// <summary>
        /// Royal blue rectangle button: black text on the shared hex background.
        /// </summary>
        public static void Load_HMI_ButtonRectRoyalblue_Xml(string folderName, ref HMI_ButtonRectRoyalblue_Xml hmiButtonRectRoyalblueXml)
        {
            hmiButtonRectRoyalblueXml = LoadFromXml<HMI_ButtonRectRoyalblue_Xml>(folderName + "/HMI_ButtonRectRoyalblue.xml");
            if (hmiButtonRectRoyalblueXml != null && hmiButtonRectRoyalblueXml.HMI_ButtonRectRoyalblues != null)
            {
                foreach (var item in hmiButtonRectRoyalblueXml.HMI_ButtonRectRoyalblues)
                {
                    item.ForeColor = "black";
                    item.BackColor = "#008DDD";
                }
            }
        }
        /// <summary>
        /// Orange rectangle button: white text on the shared orange hex value.
        /// </summary>
        public static void Load_HMI_ButtonRectOrange_Xml(string folderName, ref HMI_ButtonRectOrange_Xml hmiButtonRectOrangeXml)
        {
            hmiButtonRectOrangeXml = LoadFromXml<HMI_ButtonRectOrange_Xml>(folderName + "/HMI_ButtonRectOrange.xml");
            if (hmiButtonRectOrangeXml != null && hmiButtonRectOrangeXml.HMI_ButtonRectOranges != null)
            {
                foreach (var item in hmiButtonRectOrangeXml.HMI_ButtonRectOranges)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#FF6600";
                }
            }
        }
        /// <summary>
        /// Dark blue rectangle button: sets BackColorOver as well as the two base colors, like the
        /// other dark blue variants.
        /// </summary>
        public static void Load_HMI_ButtonRectDarkblueOver_Xml(string folderName, ref HMI_ButtonRectDarkblueOver_Xml hmiButtonRectDarkblueOverXml)
        {
            hmiButtonRectDarkblueOverXml = LoadFromXml<HMI_ButtonRectDarkblueOver_Xml>(folderName + "/HMI_ButtonRectDarkblueOver.xml");
            if (hmiButtonRectDarkblueOverXml != null && hmiButtonRectDarkblueOverXml.HMI_ButtonRectDarkblueOvers != null)
            {
                foreach (var item in hmiButtonRectDarkblueOverXml.HMI_ButtonRectDarkblueOvers)
                {
                    item.ForeColor = "White";
                    item.BackColor = "#1b2538";
                    item.BackColorOver = "#A9BDE2";
                }
            }
        }
        /* //HMI_ButtonRect */


        /*
         * HMI_ChartBar 차트
         */
        public static void Load_HMI_ChartBarBlack_Xml(string folderName, ref HMI_ChartBarBlack_Xml hmiChartBarBlackXml)
        {
            // Each chart item goes through three steps. First every series, tick and grid color is
            // fixed. Then ChartId and ChartType are made to match this variant. Finally the
            // runtime dataset and tag collections are rebuilt from the XML-bound XmlDataSets.
            hmiChartBarBlackXml = LoadFromXml<HMI_ChartBarBlack_Xml>(folderName + "/HMI_ChartBarBlack.xml");
            if (hmiChartBarBlackXml != null && hmiChartBarBlackXml.HMI_ChartBarBlacks != null)
            {
                foreach (var item in hmiChartBarBlackXml.HMI_ChartBarBlacks)
                {
                    // Each of the three series slots gets identical border and background strings.
                    // The same three series colors are used in both bar variants.
                    item.BackColor = "Black";
                    item.ChartData1_BorderColor = "rgba(255, 99, 132, 1)";
                    item.ChartData1_BackgroundColor = "rgba(255, 99, 132, 1)";
                    item.ChartData2_BorderColor = "rgba(54, 162, 235, 1)";
                    item.ChartData2_BackgroundColor = "rgba(54, 162, 235, 1)";
                    item.ChartData3_BorderColor = "rgba(255, 205, 86, 1)";
                    item.ChartData3_BackgroundColor = "rgba(255, 205, 86, 1)";
                    // On the black variant the tick labels on the X axis and both Y axes get a
                    // light color. Grid border, grid lines and tick marks all get black.
                    item.ChartOpt_Scales_X_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Y1_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Y2_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Grid_BorderColor = "black";
                    item.ChartOpt_Scales_Grid_Color = "black";
                    item.ChartOpt_Scales_Grid_TickColor = "black";

                    // The variant name is prefixed to the XML id, so "Main" becomes
                    // "ChartBarBlack_Main". A null ChartId concatenates as an empty string, giving
                    // "ChartBarBlack_". The prefix keeps ids from different chart files apart even
                    // when they repeat the same id.
                    item.ChartId = "ChartBarBlack_" + item.ChartId;
                    // The chart type is fixed by the loader, so an XML value for ChartType has no
                    // effect.
                    item.ChartType = "bar";

                    // Each series' axis id is limited to "y1" or "y2". Any other value, including
                    // null, an empty string or "Y2" (string == is case-sensitive), falls back to
                    // "y1".
                    if (item.ChartData1_YAxisID != "y1" && item.ChartData1_YAxisID != "y2") { item.ChartData1_YAxisID = "y1"; }
                    if (item.ChartData2_YAxisID != "y1" && item.ChartData2_YAxisID != "y2") { item.ChartData2_YAxisID = "y1"; }
                    if (item.ChartData3_YAxisID != "y1" && item.ChartData3_YAxisID != "y2") { item.ChartData3_YAxisID = "y1"; }


                    // The rebuild needs the tag dictionary and the XML dataset list. If either is
                    // missing, the runtime collections stay exactly as deserialization left them.
                    if (item.ChartTagDataDic != null && item.XmlDataSets != null && item.XmlDataSets.XmlChartDataSetList != null)
                    {
                        // These three collections are emptied so that only the loop below fills
                        // them. Chart_X_DataSet is not reset, so if no dataset has axis "x" it
                        // keeps its earlier value.
                        item.ChartTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.Chart_Y_DataSetList.Clear();
                        foreach (var xcds in item.XmlDataSets.XmlChartDataSetList)
                        {
                            // A dataset with a null or empty XmlDatas is skipped entirely and adds
                            // no series and no tags. Count() here is the LINQ extension, which is
                            // why System.Linq is imported.
                            if (xcds.XmlDatas != null && xcds.XmlDatas.Count() != 0)
                            {
                                // The axis, digit count and tag flag are copied once per dataset,
                                // and every entry created below reuses the same digit and tag
                                // values.
                                HMI_ChartBar.ChartDataSet ds = new HMI_ChartBar.ChartDataSet();
                                ds.Axis = xcds.Axis;
                                ds.Digit = xcds.Digit;
                                ds.IsTag = xcds.IsTag;

                                foreach (var dataStr in xcds.XmlDatas)
                                {
                                    // Each XML string becomes one HmiData whose TagName and
                                    // TagValue both start as that string. For a non-tag set the
                                    // string is the literal data point; for a tag set the value
                                    // starts equal to the name.
                                    HMI_CommonLibrary.HmiData tmpHmiData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = dataStr,
                                        TagValue = dataStr,
                                        Digit = xcds.Digit,
                                        IsTag = xcds.IsTag
                                    };

                                    // Tags are recorded two ways. TagNames keeps every occurrence
                                    // in order, while the dictionary keeps one HmiData per
                                    // distinct name. With tag sets ["A","B"] and ["A"], TagNames
                                    // is A, B, A, the dictionary has two keys, and the second A's
                                    // HmiData is in its dataset but is not the instance stored
                                    // under "A".
                                    if (xcds.IsTag)
                                    {
                                        item.TagNames.Add(dataStr);
                                        // Without the ContainsKey check, Dictionary.Add would
                                        // throw ArgumentException on a repeated name. With it, the
                                        // first occurrence wins.
                                        if (!item.ChartTagDataDic.ContainsKey(dataStr)) { item.ChartTagDataDic.Add(dataStr, tmpHmiData); }
                                    }
                                    // Non-tag entries are added only to the dataset, never to
                                    // TagNames or the dictionary.
                                    ds.Datas.Add(tmpHmiData);
                                }

                                // Only an axis of exactly "x" fills the single X slot. If several
                                // sets use "x", the last one processed replaces the others. Every
                                // other axis value, including "y1", "y2" or null, is appended to
                                // the Y list in XML order.
                                if (xcds.Axis == "x")
                                {
                                    item.Chart_X_DataSet = ds;
                                }
                                else
                                {
                                    item.Chart_Y_DataSetList.Add(ds);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The white bar loader matches the black one except for background, tick and grid colors
        /// and the id prefix. The dataset rebuild is duplicated code, so changes to it must be
        /// copied to all four chart loaders.
        /// </summary>
        public static void Load_HMI_ChartBarWhite_Xml(string folderName, ref HMI_ChartBarWhite_Xml hmiChartBarWhiteXml)
        {
            hmiChartBarWhiteXml = LoadFromXml<HMI_ChartBarWhite_Xml>(folderName + "/HMI_ChartBarWhite.xml");
            if (hmiChartBarWhiteXml != null && hmiChartBarWhiteXml.HMI_ChartBarWhites != null)
            {
                foreach (var item in hmiChartBarWhiteXml.HMI_ChartBarWhites)
                {
                    item.BackColor = "White";
                    item.ChartData1_BorderColor = "rgba(255, 99, 132, 1)";
                    item.ChartData1_BackgroundColor = "rgba(255, 99, 132, 1)";
                    item.ChartData2_BorderColor = "rgba(54, 162, 235, 1)";
                    item.ChartData2_BackgroundColor = "rgba(54, 162, 235, 1)";
                    item.ChartData3_BorderColor = "rgba(255, 205, 86, 1)";
                    item.ChartData3_BackgroundColor = "rgba(255, 205, 86, 1)";
                    // Tick labels get a dark color here to contrast with the white background. The
                    // grid line color is set to White while the border and tick marks stay black.
                    item.ChartOpt_Scales_X_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Y1_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Y2_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Grid_BorderColor = "black";
                    item.ChartOpt_Scales_Grid_Color = "White";
                    item.ChartOpt_Scales_Grid_TickColor = "black";

                    // With the "ChartBarWhite_" prefix, a white bar chart and a black bar chart
                    // with the same XML id still get different ChartId values.
                    item.ChartId = "ChartBarWhite_" + item.ChartId;
                    item.ChartType = "bar";

                    // The same y1/y2 normalization as the black variant: anything other than
                    // exactly "y1" or "y2" becomes "y1".
                    if (item.ChartData1_YAxisID != "y1" && item.ChartData1_YAxisID != "y2") { item.ChartData1_YAxisID = "y1"; }
                    if (item.ChartData2_YAxisID != "y1" && item.ChartData2_YAxisID != "y2") { item.ChartData2_YAxisID = "y1"; }
                    if (item.ChartData3_YAxisID != "y1" && item.ChartData3_YAxisID != "y2") { item.ChartData3_YAxisID = "y1"; }


                    if (item.ChartTagDataDic != null && item.XmlDataSets != null && item.XmlDataSets.XmlChartDataSetList != null)
                    {
                        item.ChartTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.Chart_Y_DataSetList.Clear();
                        foreach (var xcds in item.XmlDataSets.XmlChartDataSetList)
                        {
                            // Empty or missing data lists are skipped here as well, so the number
                            // of Y datasets can be smaller than the number of XML sets.
                            if (xcds.XmlDatas != null && xcds.XmlDatas.Count() != 0)
                            {
                                HMI_ChartBar.ChartDataSet ds = new HMI_ChartBar.ChartDataSet();
                                ds.Axis = xcds.Axis;
                                ds.Digit = xcds.Digit;
                                ds.IsTag = xcds.IsTag;

                                foreach (var dataStr in xcds.XmlDatas)
                                {
                                    HMI_CommonLibrary.HmiData tmpHmiData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = dataStr,
                                        TagValue = dataStr,
                                        Digit = xcds.Digit,
                                        IsTag = xcds.IsTag
                                    };

                                    if (xcds.IsTag)
                                    {
                                        item.TagNames.Add(dataStr);
                                        // The first HmiData per tag name is kept in the
                                        // dictionary. Later duplicates appear only in TagNames and
                                        // in their datasets.
                                        if (!item.ChartTagDataDic.ContainsKey(dataStr)) { item.ChartTagDataDic.Add(dataStr, tmpHmiData); }
                                    }
                                    ds.Datas.Add(tmpHmiData);
                                }

                                // The "x" set becomes Chart_X_DataSet and the last "x" wins. All
                                // others go to Chart_Y_DataSetList in file order.
                                if (xcds.Axis == "x")
                                {
                                    item.Chart_X_DataSet = ds;
                                }
                                else
                                {
                                    item.Chart_Y_DataSetList.Add(ds);
                                }
                            }
                        }
                    }
                }
            }
        }
        /* //HMI_ChartBar */


        /*
         * HMI_ChartLine 차트
         */
        public static void Load_HMI_ChartLineBlack_Xml(string folderName, ref HMI_ChartLineBlack_Xml hmiChartLineBlackXml)
        {
            // The line chart loaders follow the bar chart flow exactly. The differences are the
            // ChartType value, the "ChartLine" id prefix and the dataset class, which is
            // HMI_ChartLine.ChartDataSet.
            hmiChartLineBlackXml = LoadFromXml<HMI_ChartLineBlack_Xml>(folderName + "/HMI_ChartLineBlack.xml");
            if (hmiChartLineBlackXml != null && hmiChartLineBlackXml.HMI_ChartLineBlacks != null)
            {
                foreach (var item in hmiChartLineBlackXml.HMI_ChartLineBlacks)
                {
                    // This black variant writes its background as lowercase "black", while the
                    // black bar variant uses "Black". The series colors match the bar charts.
                    item.BackColor = "black";
                    item.ChartData1_BorderColor = "rgba(255, 99, 132, 1)";
                    item.ChartData1_BackgroundColor = "rgba(255, 99, 132, 1)";
                    item.ChartData2_BorderColor = "rgba(54, 162, 235, 1)";
                    item.ChartData2_BackgroundColor = "rgba(54, 162, 235, 1)";
                    item.ChartData3_BorderColor = "rgba(255, 205, 86, 1)";
                    item.ChartData3_BackgroundColor = "rgba(255, 205, 86, 1)";
                    item.ChartOpt_Scales_X_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Y1_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Y2_Ticks_Color = "#fff";
                    item.ChartOpt_Scales_Grid_BorderColor = "black";
                    item.ChartOpt_Scales_Grid_Color = "black";
                    item.ChartOpt_Scales_Grid_TickColor = "black";

                    // For example, XML id "Trend" becomes "ChartLineBlack_Trend".
                    item.ChartId = "ChartLineBlack_" + item.ChartId;
                    item.ChartType = "line";

                    // The same axis normalization as the bar charts, so each series references
                    // "y1" or "y2".
                    if (item.ChartData1_YAxisID != "y1" && item.ChartData1_YAxisID != "y2") { item.ChartData1_YAxisID = "y1"; }
                    if (item.ChartData2_YAxisID != "y1" && item.ChartData2_YAxisID != "y2") { item.ChartData2_YAxisID = "y1"; }
                    if (item.ChartData3_YAxisID != "y1" && item.ChartData3_YAxisID != "y2") { item.ChartData3_YAxisID = "y1"; }


                    if (item.ChartTagDataDic != null && item.XmlDataSets != null && item.XmlDataSets.XmlChartDataSetList != null)
                    {
                        // The runtime collections are cleared before the rebuild. As in the bar
                        // loaders, Chart_X_DataSet keeps its value when no "x" set appears.
                        item.ChartTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.Chart_Y_DataSetList.Clear();
                        foreach (var xcds in item.XmlDataSets.XmlChartDataSetList)
                        {
                            if (xcds.XmlDatas != null && xcds.XmlDatas.Count() != 0)
                            {
                                // The dataset object comes from HMI_ChartLine rather than
                                // HMI_ChartBar, so the two chart families cannot share instances.
                                HMI_ChartLine.ChartDataSet ds = new HMI_ChartLine.ChartDataSet();
                                ds.Axis = xcds.Axis;
                                ds.Digit = xcds.Digit;
                                ds.IsTag = xcds.IsTag;
                                foreach (var dataStr in xcds.XmlDatas)
                                {
                                    HMI_CommonLibrary.HmiData tmpHmiData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = dataStr,
                                        TagValue = dataStr,
                                        Digit = xcds.Digit,
                                        IsTag = xcds.IsTag
                                    };

                                    // Tag handling is the same as for bars: every occurrence goes
                                    // into TagNames and the first occurrence into the dictionary.
                                    if (xcds.IsTag)
                                    {
                                        item.TagNames.Add(dataStr);
                                        if (!item.ChartTagDataDic.ContainsKey(dataStr)) { item.ChartTagDataDic.Add(dataStr, tmpHmiData); }
                                    }

                                    ds.Datas.Add(tmpHmiData);
                                }

                                // The X/Y split works as in the bar loaders: exact "x" goes to the
                                // single X slot, everything else to the Y list.
                                if (xcds.Axis == "x")
                                {
                                    item.Chart_X_DataSet = ds;
                                }
                                else
                                {
                                    item.Chart_Y_DataSetList.Add(ds);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The white line loader matches the black line one apart from the background, tick and
        /// grid colors and the id prefix.
        /// </summary>
        public static void Load_HMI_ChartLineWhite_Xml(string folderName, ref HMI_ChartLineWhite_Xml hmiChartLineWhiteXml)
        {
            hmiChartLineWhiteXml = LoadFromXml<HMI_ChartLineWhite_Xml>(folderName + "/HMI_ChartLineWhite.xml");
            if (hmiChartLineWhiteXml != null && hmiChartLineWhiteXml.HMI_ChartLineWhites != null)
            {
                foreach (var item in hmiChartLineWhiteXml.HMI_ChartLineWhites)
                {
                    item.BackColor = "White";
                    item.ChartData1_BorderColor = "rgba(255, 99, 132, 1)";
                    item.ChartData1_BackgroundColor = "rgba(255, 99, 132, 1)";
                    item.ChartData2_BorderColor = "rgba(54, 162, 235, 1)";
                    item.ChartData2_BackgroundColor = "rgba(54, 162, 235, 1)";
                    // The third series here uses a different rgba string from the third series in
                    // the other three chart loaders. The first two series match them.
                    item.ChartData3_BorderColor = "rgba(0, 175, 80, 100)";
                    item.ChartData3_BackgroundColor = "rgba(0, 175, 80, 100)";
                    item.ChartOpt_Scales_X_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Y1_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Y2_Ticks_Color = "#000";
                    item.ChartOpt_Scales_Grid_BorderColor = "black";
                    item.ChartOpt_Scales_Grid_Color = "White";
                    item.ChartOpt_Scales_Grid_TickColor = "black";

                    // The id prefix is "ChartLineWhite_", and ChartType is fixed to "line".
                    item.ChartId = "ChartLineWhite_" + item.ChartId;
                    item.ChartType = "line";

                    // Axis ids outside "y1"/"y2" fall back to "y1", case-sensitive as before.
                    if (item.ChartData1_YAxisID != "y1" && item.ChartData1_YAxisID != "y2") { item.ChartData1_YAxisID = "y1"; }
                    if (item.ChartData2_YAxisID != "y1" && item.ChartData2_YAxisID != "y2") { item.ChartData2_YAxisID = "y1"; }
                    if (item.ChartData3_YAxisID != "y1" && item.ChartData3_YAxisID != "y2") { item.ChartData3_YAxisID = "y1"; }


                    if (item.ChartTagDataDic != null && item.XmlDataSets != null && item.XmlDataSets.XmlChartDataSetList != null)
                    {
                        item.ChartTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.Chart_Y_DataSetList.Clear();
                        // The rebuild loop matches the other chart loaders: empty sets are
                        // skipped, tags are recorded, and sets are split into X and Y.
                        foreach (var xcds in item.XmlDataSets.XmlChartDataSetList)
                        {
                            if (xcds.XmlDatas != null && xcds.XmlDatas.Count() != 0)
                            {
                                HMI_ChartLine.ChartDataSet ds = new HMI_ChartLine.ChartDataSet();
                                ds.Axis = xcds.Axis;
                                ds.Digit = xcds.Digit;
                                ds.IsTag = xcds.IsTag;

                                foreach (var dataStr in xcds.XmlDatas)
                                {
                                    HMI_CommonLibrary.HmiData tmpHmiData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = dataStr,
                                        TagValue = dataStr,
                                        Digit = xcds.Digit,
                                        IsTag = xcds.IsTag
                                    };

                                    if (xcds.IsTag)
                                    {
                                        item.TagNames.Add(dataStr);
                                        if (!item.ChartTagDataDic.ContainsKey(dataStr)) { item.ChartTagDataDic.Add(dataStr, tmpHmiData); }
                                    }

                                    ds.Datas.Add(tmpHmiData);
                                }

                                if (xcds.Axis == "x")
                                {
                                    item.Chart_X_DataSet = ds;
                                }
                                else
                                {
                                    item.Chart_Y_DataSetList.Add(ds);
                                }
                            }
                        }
                    }
                }
            }
        }
        /* //HMI_ChartLine */


        /*
         * HMI_Frame 프레임
         */
        public static void Load_HMI_FrameGray_Xml(string folderName, ref HMI_FrameGray_Xml hmiFrameGrayXml)
        {
            // Frame entries get no fixed style. Everything read from HMI_FrameGray.xml is kept as
            // loaded.
            hmiFrameGrayXml = LoadFromXml<HMI_FrameGray_Xml>(folderName + "/HMI_FrameGray.xml");
            if (hmiFrameGrayXml != null && hmiFrameGrayXml.HMI_FrameGrays != null)
            {
                foreach (var item in hmiFrameGrayXml.HMI_FrameGrays)
                {

                }
            }
        }
        /* //HMI_Frame */


        /*
         * HMI_Label 라벨
         */
        public static void Load_HMI_LabelFixBlack_Xml(string folderName, ref HMI_LabelFixBlack_Xml hmiLabelFixBlackXml)
        {
            // The label loaders force a text color per variant over a background shared by every
            // label variant. All other fields keep their XML values.
            hmiLabelFixBlackXml = LoadFromXml<HMI_LabelFixBlack_Xml>(folderName + "/HMI_LabelFixBlack.xml");
            if (hmiLabelFixBlackXml != null && hmiLabelFixBlackXml.HMI_LabelFixBlacks != null)
            {
                foreach (var item in hmiLabelFixBlackXml.HMI_LabelFixBlacks)
                {
                    item.ForeColor = "black";
                    item.BackColor = "silver";
                }
            }
        }
        /// <summary>
        /// Red fixed label: red text on the shared background.
        /// </summary>
        public static void Load_HMI_LabelFixRed_Xml(string folderName, ref HMI_LabelFixRed_Xml hmiLabelFixRedXml)
        {
            hmiLabelFixRedXml = LoadFromXml<HMI_LabelFixRed_Xml>(folderName + "/HMI_LabelFixRed.xml");
            if (hmiLabelFixRedXml != null && hmiLabelFixRedXml.HMI_LabelFixReds != null)
            {
                foreach (var item in hmiLabelFixRedXml.HMI_LabelFixReds)
                {
                    item.ForeColor = "red";
                    item.BackColor = "silver";
                }
            }
        }
        /// <summary>
        /// Black tag label: the same colors as the black fixed label.
        /// </summary>
        public static void Load_HMI_LabelTagBlack_Xml(string folderName, ref HMI_LabelTagBlack_Xml hmiLabelTagBlackXml)
        {
            hmiLabelTagBlackXml = LoadFromXml<HMI_LabelTagBlack_Xml>(folderName + "/HMI_LabelTagBlack.xml");
            if (hmiLabelTagBlackXml != null && hmiLabelTagBlackXml.HMI_LabelTagBlacks != null)
            {
                foreach (var item in hmiLabelTagBlackXml.HMI_LabelTagBlacks)
                {
                    item.ForeColor = "black";
                    item.BackColor = "silver";
                }
            }
        }
        /// <summary>
        /// Red tag label: the same colors as the red fixed label.
        /// </summary>
        public static void Load_HMI_LabelTagRed_Xml(string folderName, ref HMI_LabelTagRed_Xml hmiLabelTagRedXml)
        {
            hmiLabelTagRedXml = LoadFromXml<HMI_LabelTagRed_Xml>(folderName + "/HMI_LabelTagRed.xml");
            if (hmiLabelTagRedXml != null && hmiLabelTagRedXml.HMI_LabelTagReds != null)
            {
                foreach (var item in hmiLabelTagRedXml.HMI_LabelTagReds)
                {
                    item.ForeColor = "red";
                    item.BackColor = "silver";
                }
            }
        }
        /* //HMI_Label */


        /*
         * HMI_LampCircle 램프
         */
        public static void Load_HMI_LampCircleGreen_Xml(string folderName, ref HMI_LampCircleGreen_Xml hmiLampCircleGreenXml)
        {
            // The circular lamp loaders set only the text color and square the size. BackColor is
            // not assigned, so a lamp keeps whatever background the loaded object holds.
            hmiLampCircleGreenXml = LoadFromXml<HMI_LampCircleGreen_Xml>(folderName + "/HMI_LampCircleGreen.xml");
            if (hmiLampCircleGreenXml != null && hmiLampCircleGreenXml.HMI_LampCircleGreens != null)
            {
                foreach (var item in hmiLampCircleGreenXml.HMI_LampCircleGreens)
                {
                    item.ForeColor = "black";
                    item.Height = item.Width;
                }
            }
        }
        /// <summary>
        /// Red circular lamp: the same treatment as green, black text and Height copied from Width.
        /// </summary>
        public static void Load_HMI_LampCircleRed_Xml(string folderName, ref HMI_LampCircleRed_Xml hmiLampCircleRedXml)
        {
            hmiLampCircleRedXml = LoadFromXml<HMI_LampCircleRed_Xml>(folderName + "/HMI_LampCircleRed.xml");
            if (hmiLampCircleRedXml != null && hmiLampCircleRedXml.HMI_LampCircleReds != null)
            {
                foreach (var item in hmiLampCircleRedXml.HMI_LampCircleReds)
                {
                    item.ForeColor = "black";
                    item.Height = item.Width;
                }
            }
        }
        /* //HMI_LampCircle */


        /*
         * HMI_LampRect 램프
         */
        public static void Load_HMI_LampRectGreen_Xml(string folderName, ref HMI_LampRectGreen_Xml hmiLampRectGreenXml)
        {
            // Rectangular lamps only get a black text color. Size and background come from the
            // XML.
            hmiLampRectGreenXml = LoadFromXml<HMI_LampRectGreen_Xml>(folderName + "/HMI_LampRectGreen.xml");
            if (hmiLampRectGreenXml != null && hmiLampRectGreenXml.HMI_LampRectGreens != null)
            {
                foreach (var item in hmiLampRectGreenXml.HMI_LampRectGreens)
                {
                    item.ForeColor = "black";
                }
            }
        }
        /// <summary>
        /// Red rectangular lamp: the same single override as the green one.
        /// </summary>
        public static void Load_HMI_LampRectRed_Xml(string folderName, ref HMI_LampRectRed_Xml hmiLampRectRedXml)
        {
            hmiLampRectRedXml = LoadFromXml<HMI_LampRectRed_Xml>(folderName + "/HMI_LampRectRed.xml");
            if (hmiLampRectRedXml != null && hmiLampRectRedXml.HMI_LampRectReds != null)
            {
                foreach (var item in hmiLampRectRedXml.HMI_LampRectReds)
                {
                    item.ForeColor = "black";
                }
            }
        }
        /* //HMI_LampRect */


        /*
         * HMI_LogViewTable 로그 테이블
         */
        public static void Load_HMI_LogViewTableBlue_Xml(string folderName, ref HMI_LogViewTableBlue_Xml hmiLogViewTableBlueXml)
        {
            // The log table is column-oriented in XML, where each column lists its cells top to
            // bottom. This loader redistributes those cells into row-oriented RowValues, along
            // with parallel header and width lists and tag lookups.
            hmiLogViewTableBlueXml = LoadFromXml<HMI_LogViewTableBlue_Xml>(folderName + "/HMI_LogViewTableBlue.xml");
            if (hmiLogViewTableBlueXml != null && hmiLogViewTableBlueXml.HMI_LogViewTableBlues != null)
            {
                foreach (var item in hmiLogViewTableBlueXml.HMI_LogViewTableBlues)
                {
                    // The rebuild needs the tag dictionary, TableData and its column list. Without
                    // them the five runtime collections stay as deserialized, but the id prefix
                    // and border color further down are still applied.
                    if (item.LogTagDataDic != null && item.TableData != null && item.TableData.XmlColumns != null)
                    {
                        // All five runtime collections are emptied, so their contents after this
                        // point come only from the XML columns.
                        item.LogTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.HeaderLabels.Clear();
                        item.ColWidths.Clear();
                        item.RowValues.Clear();
                        foreach (var tc in item.TableData.XmlColumns)
                        {
                            // A column with a null or empty Header is dropped whole. It
                            // contributes no header, width, cells or tags, and later columns move
                            // up in the index order.
                            if (tc.Header != null && "" != tc.Header)
                            {
                                // rowNum is the 1-based position within the current column and
                                // restarts at 0 for each kept column.
                                int rowNum = 0;
                                foreach (var tagOrStr in tc.XmlRows)
                                {
                                    rowNum += 1;
                                    // RowValues grows only when a column is longer than every
                                    // earlier one; columns of 2 and 3 cells give 3 rows. Cells are
                                    // appended, so a cell's index in ColValues matches its column
                                    // only if every earlier kept column reached that row. With
                                    // columns of 2 then 3 cells, row 3 holds the second column's
                                    // cell at index 0.
                                    if (item.RowValues.Count < rowNum) { item.RowValues.Add(new HMI_LogViewTable.RowValue()); }
                                    HMI_CommonLibrary.HmiData tmpData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = tagOrStr,
                                        TagValue = tagOrStr,
                                        Digit = tc.Digit,
                                        IsTag = tc.IsTag
                                    };
                                    // rowNum - 1 converts back to a 0-based index. The growth step
                                    // just above guarantees that row exists.
                                    item.RowValues[rowNum - 1].ColValues.Add(tmpData);
                                    if (tc.IsTag)
                                    {
                                        // As in the charts, TagNames keeps each tag occurrence and
                                        // the dictionary keeps the first HmiData per name, guarded
                                        // so that Add cannot throw on a duplicate.
                                        item.TagNames.Add(tagOrStr);
                                        if (!item.LogTagDataDic.ContainsKey(tagOrStr)) { item.LogTagDataDic.Add(tagOrStr, tmpData); }
                                        
                                    }
                                }
                                // The width and header are appended after the column's cells, once
                                // per kept column. This keeps ColWidths and HeaderLabels parallel
                                // and in column order.
                                item.ColWidths.Add(tc.ColWidth);
                                item.HeaderLabels.Add(tc.Header);
                            }
                        }
                    }
                    // The prefix is applied outside the data guard, so it happens even when the
                    // table data is missing. For example, "Log1" becomes "LogViewTableBlue_Log1".
                    item.LogViewTableId = "LogViewTableBlue_" + item.LogViewTableId;
                    item.BorderColor = "1";
                    item.BorderColor = "#7F8591";
                }
            }
        }
        /// <summary>
        /// The white log table rebuilds its data in the same way as the blue one. It then also
        /// forces head, body and hover colors, and uses the id prefix "TableWhite_".
        /// </summary>
        public static void Load_HMI_LogViewTableWhite_Xml(string folderName, ref HMI_LogViewTableWhite_Xml hmiLogViewTableWhiteXml)
        {
            hmiLogViewTableWhiteXml = LoadFromXml<HMI_LogViewTableWhite_Xml>(folderName + "/HMI_LogViewTableWhite.xml");
            if (hmiLogViewTableWhiteXml != null && hmiLogViewTableWhiteXml.HMI_LogViewTableWhites != null)
            {
                foreach (var item in hmiLogViewTableWhiteXml.HMI_LogViewTableWhites)
                {
                    // The same three-part guard as the blue table. When it fails, row, header and
                    // tag data stay as deserialized, but the colors and prefix below still apply.
                    if(item.LogTagDataDic != null && item.TableData != null && item.TableData.XmlColumns != null)
                    {
                        item.LogTagDataDic.Clear();
                        item.TagNames.Clear();
                        item.HeaderLabels.Clear();
                        item.ColWidths.Clear();
                        item.RowValues.Clear();
                        foreach(var tc in item.TableData.XmlColumns)
                        {
                            // Only columns with a non-empty header are kept. Their cells fill
                            // RowValues by position, and rows are added when a column runs longer
                            // than the earlier ones.
                            if(tc.Header != null && "" != tc.Header)
                            {
                                int rowNum = 0;
                                foreach(var tagOrStr in tc.XmlRows)
                                {
                                    rowNum += 1;
                                    if(item.RowValues.Count < rowNum) { item.RowValues.Add(new HMI_LogViewTable.RowValue()); }
                                    HMI_CommonLibrary.HmiData tmpData = new HMI_CommonLibrary.HmiData()
                                    {
                                        TagName = tagOrStr,
                                        TagValue = tagOrStr,
                                        Digit = tc.Digit,
                                        IsTag = tc.IsTag
                                    };
                                    // The row at rowNum - 1 exists because the preceding check
                                    // added it if needed.
                                    item.RowValues[rowNum - 1].ColValues.Add(tmpData);
                                    if(tc.IsTag)
                                    {
                                        item.TagNames.Add(tagOrStr);
                                        if(!item.LogTagDataDic.ContainsKey(tagOrStr)) { item.LogTagDataDic.Add(tagOrStr, tmpData); }
                                    }
                                }
                                // These appends run once per kept column, keeping the header and
                                // width lists aligned with each other.
                                item.ColWidths.Add(tc.ColWidth);
                                item.HeaderLabels.Add(tc.Header);
                            }
                        }
                    }
                    // The colors are set outside the data guard, so every white table item gets
                    // the same head, body and hover colors whether or not its data could be
                    // rebuilt.
                    item.HeadForeColor = "black";
                    item.HeadBackColor = "#BFBFBF";
                    item.BodyForeColor = "black";
                    item.BodyBackColor = "white";
                    item.HoverColor = "white";
                    item.BorderColor = "1";
                    item.BorderColor = "#7F8591";
                    // For example, XML id "Events" becomes "TableWhite_Events".
                    item.LogViewTableId = "TableWhite_" + item.LogViewTableId;
                }
            }
        }
        /* //HMI_LogViewTable */


        /*
         * HMI_TextBoxSingle 텍스트박스
         */
        public static void Load_HMI_TextBoxSingleWhiteBlue_Xml(string folderName, ref HMI_TextBoxSingleWhiteBlue_Xml hmiTextBoxSingleWhiteBlueXml)
        {
            // The single-line text box loaders fix four colors. The input area is always black on
            // white, and the button has white text over the variant's color.
            hmiTextBoxSingleWhiteBlueXml = LoadFromXml<HMI_TextBoxSingleWhiteBlue_Xml>(folderName + "/HMI_TextBoxSingleWhiteBlue.xml");
            if (hmiTextBoxSingleWhiteBlueXml != null && hmiTextBoxSingleWhiteBlueXml.HMI_TextBoxSingleWhiteBlues != null)
            {
                foreach (var item in hmiTextBoxSingleWhiteBlueXml.HMI_TextBoxSingleWhiteBlues)
                {
                    item.InputForeColor = "black";
                    item.ButtonForeColor = "white";
                    item.InputBackColor = "white";
                    item.ButtonBackColor = "blue";
                }
            }
        }
        /// <summary>
        /// Green text box: only ButtonBackColor differs from the blue variant.
        /// </summary>
        public static void Load_HMI_TextBoxSingleWhiteGreen_Xml(string folderName, ref HMI_TextBoxSingleWhiteGreen_Xml hmiTextBoxSingleWhiteGreenXml)
        {
            hmiTextBoxSingleWhiteGreenXml = LoadFromXml<HMI_TextBoxSingleWhiteGreen_Xml>(folderName + "/HMI_TextBoxSingleWhiteGreen.xml");
            if (hmiTextBoxSingleWhiteGreenXml != null && hmiTextBoxSingleWhiteGreenXml.HMI_TextBoxSingleWhiteGreens != null)
            {
                foreach (var item in hmiTextBoxSingleWhiteGreenXml.HMI_TextBoxSingleWhiteGreens)
                {
                    item.InputForeColor = "black";
                    item.ButtonForeColor = "white";
                    item.InputBackColor = "white";
                    item.ButtonBackColor = "green";
                }
            }
        }
        /// <summary>
        /// Orange text box: only ButtonBackColor differs, and here it is a named color.
        /// </summary>
        public static void Load_HMI_TextBoxSingleWhiteOrange_Xml(string folderName, ref HMI_TextBoxSingleWhiteOrange_Xml hmiTextBoxSingleWhiteOrangeXml)
        {
            hmiTextBoxSingleWhiteOrangeXml = LoadFromXml<HMI_TextBoxSingleWhiteOrange_Xml>(folderName + "/HMI_TextBoxSingleWhiteOrange.xml");
            if (hmiTextBoxSingleWhiteOrangeXml != null && hmiTextBoxSingleWhiteOrangeXml.HMI_TextBoxSingleWhiteOranges != null)
            {
                foreach (var item in hmiTextBoxSingleWhiteOrangeXml.HMI_TextBoxSingleWhiteOranges)
                {
                    item.InputForeColor = "black";
                    item.ButtonForeColor = "white";
                    item.InputBackColor = "white";
                    item.ButtonBackColor = "orange";
                }
            }
        }
        /* //HMI_TextBoxSingle */





        private static T LoadFromXml<T>(string fileName) where T : class
        {
            // Path.Combine returns the second argument alone when that argument is rooted. So a
            // relative folderName such as "Xml" resolves under the application base directory,
            // while an absolute folderName bypasses it. Anchoring to AppContext.BaseDirectory
            // makes relative paths independent of the process working directory.
            string xmlPath = System.IO.Path.Combine(AppContext.BaseDirectory, fileName);
            // The loader's result is passed back unchanged. The class constraint lets callers
            // compare the result with null, which every public loader does before touching its
            // contents.
            return MnXmlUtility.LoadFromFile<T>(xmlPath);
        }

    }
}
