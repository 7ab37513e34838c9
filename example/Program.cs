/*
 * Runs the scene from console input, treating each line as a tap or as "restart", and prints the
 * view after each one.
 */
using System;

Scene scene = new Scene();
Console.WriteLine(scene.View());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line == "restart")
    {
        scene = new Scene();
    }
    else
    {
        try
        {
            scene.Run(line);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetBaseException().Message);
        }
    }
    Console.WriteLine(scene.View());
}
