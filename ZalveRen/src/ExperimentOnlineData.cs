/*
 * Holds one experiment's build index and its start, download and downloading UI objects.
 */
using UnityEngine;
using System;

[Serializable]
public class ExperimentOnlineData
{
    public int BuildIndex;
    public GameObject StartExperimentButton, DownloadExperimentButton, DownloadingLabel;

}
