/*
 * Runs one frame per line of keys read and prints its line.
 */
using System;

Level level = new Level();
string keys;
while ((keys = Console.ReadLine()) != null) Console.WriteLine(level.Step(keys));
