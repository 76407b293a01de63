/*
 * Drives the scene from the command line. It builds the scene and runs one frame, fills the chosen
 * panel's fields from args, and calls that controller's OnClick. It then prints the status
 * whenever its text or colour changes, running frames until that panel's button is enabled.
 * Finally it clicks close and runs frames until Application.quitting fires, returning 0, or 2
 * after printing usage for bad arguments.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace JalteNia.Assistant.Example
{
    /// <summary>
    /// Plays the host's part of the analyzer's Unity scene: builds the scene, runs frames through
    /// the Unity stand-in, and acts as the user from the command line:
    ///   project PROJECTS_FOLDER PROJECT_NAME GRAPHS_FOLDER METRICS_FOLDER
    ///   directory PROJECTS_FOLDER METRICS_FOLDER
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool quit = false;
            // This is subscribed before anything runs, so a quit raised by CloseController.OnClick
            // or by any later frame ends the last loop.
            Application.quitting += () => quit = true;

            var scene = new AnalyzerScene();
            // Per MonoBehaviour.RunFrame, this first frame runs Start on every enabled behaviour
            // before any text is typed.
            MonoBehaviour.RunFrame();

            Button button;
            if (args.Length == 5 && args[0] == "project")
            {
                AnalyzerScene.Type(scene.ProjectsField, args[1]);
                // The project name has no input field, so it is set on the controller directly.
                scene.ProjectController.SetProject(args[2]);
                AnalyzerScene.Type(scene.GraphsField, args[3]);
                AnalyzerScene.Type(scene.MetricsField, args[4]);
                button = scene.ProjectButton;
                scene.ProjectController.OnClick();
            }
            else if (args.Length == 3 && args[0] == "directory")
            {
                AnalyzerScene.Type(scene.DirectoryProjectsField, args[1]);
                AnalyzerScene.Type(scene.DirectoryMetricsField, args[2]);
                button = scene.DirectoryButton;
                scene.DirectoryController.OnClick();
            }
            else
            {
                Console.Error.WriteLine("usage: project PROJECTS_FOLDER PROJECT_NAME GRAPHS_FOLDER METRICS_FOLDER");
                Console.Error.WriteLine("       directory PROJECTS_FOLDER METRICS_FOLDER");
                return 2;
            }

            string shown = null;
            while (true)
            {
                // The colour is part of the compared string, so a colour change with unchanged
                // text still prints a new line.
                string status = scene.Status.text + " [" + scene.Status.color + "]";
                if (status != shown)
                {
                    Console.WriteLine("Status: " + status);
                    shown = status;
                }
                // This is checked before each frame, so if the button is still enabled after
                // OnClick, the loop ends right after the first print.
                if (button.enabled)
                {
                    break;
                }
                MonoBehaviour.RunFrame();
            }

            scene.CloseController.OnClick();
            // This spins until quitting fires, so the method returns only if something calls
            // Application.Quit.
            while (!quit)
            {
                MonoBehaviour.RunFrame();
            }
            return 0;
        }
    }
}
