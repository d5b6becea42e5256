/*
 * Turns a comma-separated tool list into ToolType values, kept in the order written. The input is
 * lowercased once and split on commas, and each entry is matched exactly against a fixed set of
 * names. Matches are appended to the list; anything else logs a warning and is skipped. A null or
 * empty command yields a null list rather than an empty one, so callers must check for null before
 * using the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ToolCommand
{
    private static Dictionary<string, int> cm;
    
    /// <summary>
    /// Duplicate names add the same tool twice, so "apple,apple" gives [Apple, Apple]; nothing
    /// removes repeats or sorts the list.
    /// </summary>
    public static void CreateAnimalToolSet(string command, AnimalBase animal, out List<ToolType> tools)
    {
        // Both null and an empty string end here with tools set to null, which also satisfies the
        // out parameter's rule that it be assigned before returning.
        if (string.IsNullOrEmpty(command))
        {
            tools = null;
            return;
        }

        // The list is only created once there is text to parse.
        tools = new List<ToolType>();

        // Lowercasing first makes the matching case-insensitive, so "Apple,XRAY" gives Apple and
        // XRay.
        command = command.ToLower();
        // new format: , split tools
        string[] strTool = command.Split(',');

        // Entries are not trimmed, so "apple, comb" splits into "apple" and " comb", and the
        // second entry misses every case because of its leading space. A trailing comma likewise
        // produces an empty entry.
        foreach (var itool in strTool)
        {
            switch (itool)
            {
                case "apple":
                    tools.Add(ToolType.Apple);
                    break;
                case "bandage":
                    tools.Add(ToolType.Bandage);
                    break;
                case "beetle":
                    tools.Add(ToolType.Beetle);
                    break;
                case "carrot":
                    tools.Add(ToolType.Carrot);
                    break;
                case "comb":
                    tools.Add(ToolType.Comb);
                    break;
                case "candy":
                    tools.Add(ToolType.Candy);
                    break;
                case "coolpack":
                    tools.Add(ToolType.CoolPack);
                    break;
                case "cotton":
                    tools.Add(ToolType.Cotton);
                    break;
                case "fleashampoo":
                    tools.Add(ToolType.FleaShampoo);
                    break;
                case "fly":
                    tools.Add(ToolType.Fly);
                    break;
                case "glasses":
                    tools.Add(ToolType.Glasses);
                    break;
                case "hat":
                    tools.Add(ToolType.Hat);
                    break;
                case "medicine":
                    tools.Add(ToolType.Medicine);
                    break;
                case "needle":
                    tools.Add(ToolType.Needle);
                    break;
                case "nosespray":
                    tools.Add(ToolType.NoseSpray);
                    break;
                case "plaster":
                    tools.Add(ToolType.Plaster);
                    break;
                case "scarf":
                    tools.Add(ToolType.Scarf);
                    break;
                case "sock":
                    tools.Add(ToolType.Sock);
                    break;
                case "sunburnbalm":
                    tools.Add(ToolType.SunburnBalm);
                    break;
                case "snail":
                    tools.Add(ToolType.Snail);
                    break;
                case "thermometer":
                    tools.Add(ToolType.Thermometer);
                    break;
                case "tissue":
                    tools.Add(ToolType.Tissue);
                    break;
                case "water":
                    tools.Add(ToolType.Water);
                    break;
                case "xray":
                    tools.Add(ToolType.XRay);
                    break;
                case "tweezers":
                    tools.Add(ToolType.Tweezers);
                    break;
                case "onion":
                    tools.Add(ToolType.Onion);
                    break;
                // Unknown, misspelled, space-padded or empty entries land here. The warning does
                // not name the entry and nothing is added, so the list simply comes out shorter.
                default:
                    Debug.LogWarning("command format is wrong ! ! !");
                    break;
            }
        }
    }
}
