using UnityEngine;

/// <summary>
/// Serializable so width, height and scale can be set in the inspector.
/// </summary>
[System.Serializable]
public class tk2dCameraResolutionOverride {
    // Required pixel width / height
    public int width;
    public int height;
    
    // Zoom to use when matching this resolution
    public float scale;
	
    // Returns true/false depending on whether the resolution matches
    public bool Match(int pixelWidth, int pixelHeight)
    {
        // Needs an exact pixel match; a rotated screen, such as 768x1024 against 1024x768, does
        // not match.
        return pixelWidth == width && pixelHeight == height;
    }
}
