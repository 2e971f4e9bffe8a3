using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// These are the screen anchors a banner can be placed at.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

}
