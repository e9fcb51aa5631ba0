// The start: builds the scene and runs the stand-in's loop at 50 frames a second for 200 seconds of
// game time, playing the player's part, with a status line every 10 seconds.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        File.Delete("PathData.txt");
        GameObject gobFlier = Scene.Build();
        GameObject gobTank = GameObject.Find("Tank");
        for (int intFrame = 1; intFrame <= 10000; intFrame++)
        {
            // The craft circles the hive, 30 out and 12 up, once in 50 seconds.
            float fltAngle = intFrame * 0.02f * MathF.Tau / 50f;
            gobFlier.transform.position = new Vector3(30 * MathF.Cos(fltAngle), 12, 30 * MathF.Sin(fltAngle));
            if (intFrame == 250)
                Host.Key(KeyCode.Comma, true);
            if (intFrame == 1500)
                Host.Key(KeyCode.Period, true);
            // From 40 seconds on, a flare every 2 seconds until the hive falls.
            if (intFrame >= 2000 && intFrame % 100 == 0 && sctHive.sintLifetime < 6)
                Scene.Flare(gobFlier.transform.position, Scene.HivePosition);
            if (intFrame == 3000)
                GameObject.Find("Barn").transform.SendMessage("Flared", null, SendMessageOptions.DontRequireReceiver);
            Host.Frame(0.02f);
            if (intFrame % 500 == 0)
                Console.WriteLine("{0,5:F1}s  bees {1,2}  spheres {2}  hive {3,3}  craft hurt by '{4}'  tank at {5}", Time.time, sctFight.sintNuisanceCount, sctFight.sintEnemyCount, sctHive.sintLifetime, sctGUI.sstrFlierHurtBy, gobTank.transform.position);
        }
        string strPath = Path.GetFullPath("PathData.txt");
        Console.WriteLine(File.Exists(strPath) ? "PathData.txt written to " + strPath + " with " + (File.ReadAllText(strPath).Split('(').Length - 1) + " points" : "PathData.txt was not written");
    }
}
