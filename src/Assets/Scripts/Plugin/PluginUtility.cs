/*
 * Helpers shared by both plugin helpers. GetPageString builds the path sent with page-view
 * tracking. CheckApplicationName throws in the Windows editor when the project folder name differs
 * from the configured application name.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Plugin
{
    internal class PluginUtility
    {
        public static void CheckApplicationName()
        {
            // The check applies only in the Windows editor; on every other platform it returns at
            // once.
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                return;
            }

            var unityProjectName = GetProjectName();
            if (unityProjectName != PluginConstants.APPLICATION_NAME)
            {
                throw new Exception("Application Name: "
                                    + PluginConstants.APPLICATION_NAME
                                    + " Does Not Match Datapath Project Name: "
                                    + unityProjectName);
            }
        }

        private static string GetProjectName()
        {
            // dataPath ends in the project folder followed by Assets, so the second-to-last
            // segment is the folder, e.g. "C:/Work/PlanningCraps/Assets" gives "PlanningCraps".
            string[] parts = Application.dataPath.Split('/');
            return parts[parts.Length - 2];
        }

        public static string GetPageString(string page)
        {
            // The platform value is turned into its enum name, such as Android or WindowsEditor,
            // which starts the path.
            return Application.platform + "/" + PluginConstants.APPLICATION_NAME + "/" + page + "/";
        }
    }
}
