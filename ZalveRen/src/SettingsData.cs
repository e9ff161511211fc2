/*
 * Serializable record of the graphics settings that JsonUtility writes to, and reads from, the
 * settings JSON files.
 */
using System;
[Serializable]
public class SettingsData
{
    public string Resolution;
    public string FullScreenMode;
    public bool VSync;
    public string VisualsQuality;
    public int AntiAliasingMSAA;
    public int TextureResolution;

}
