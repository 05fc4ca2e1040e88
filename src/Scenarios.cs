/*
 * Builds fixed node layouts as fresh lists of coordinate pairs, each inner list holding x then y.
 * Both methods are independent, and each call returns a new list that callers can change freely.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Scenarios
{
    public static List<List<float>> getBaseScenario(){
        //Returns base scenario: two points of fixed support
        List<List<float>> nodes = new List<List<float>>();
        // Two support points 64 units apart at y=-4.
        nodes.Add(new List<float> { -32f, -4f });
        nodes.Add(new List<float> { 32f, -4f });

        return nodes;
    }

    public static List<List<float>> getBaseBridge()
    {
        //Returns base bridge
        List<List<float>> nodes = new List<List<float>>();
        // Lower row: nine points from x=-32 to 32 in steps of 8 at y=-4, ending on the same two
        // supports as getBaseScenario.
        nodes.Add(new List<float> { -32f, -4f });
        nodes.Add(new List<float> { -24f, -4f });
        nodes.Add(new List<float> { -16f, -4f });
        nodes.Add(new List<float> { -8f, -4f });
        nodes.Add(new List<float> { 0f, -4f });
        nodes.Add(new List<float> { 8f, -4f });
        nodes.Add(new List<float> { 16f, -4f });
        nodes.Add(new List<float> { 24f, -4f });
        nodes.Add(new List<float> { 32f, -4f });
        // Points now alternate between y=4 and y=-4 while moving from x=24 down to x=-32, so most
        // coordinates repeat earlier ones.
        nodes.Add(new List<float> { 24f, 4f });
        nodes.Add(new List<float> { 24f, -4f });
        nodes.Add(new List<float> { 16f, 4f });
        nodes.Add(new List<float> { 16f, -4f });
        nodes.Add(new List<float> { 8f, 4f });
        nodes.Add(new List<float> { 8f, -4f });
        nodes.Add(new List<float> { 0f, 4f });
        nodes.Add(new List<float> { 0f, -4f });
        nodes.Add(new List<float> { 0f, 4f });
        nodes.Add(new List<float> { -8f, -4f });
        nodes.Add(new List<float> { -8f, 4f });
        nodes.Add(new List<float> { -16f, -4f });
        nodes.Add(new List<float> { -16f, 4f });
        nodes.Add(new List<float> { -24f, -4f });
        nodes.Add(new List<float> { -24f, 4f });
        nodes.Add(new List<float> { -32f, -4f });
        // Upper row: seven points from x=-24 to 24 at y=4, again repeating coordinates.
        nodes.Add(new List<float> { -24f, 4f });
        nodes.Add(new List<float> { -16f, 4f });
        nodes.Add(new List<float> { -8f, 4f });
        nodes.Add(new List<float> { 0f, 4f });
        nodes.Add(new List<float> { 8f, 4f });
        nodes.Add(new List<float> { 16f, 4f });
        nodes.Add(new List<float> { 24f, 4f });

        return nodes;
    }
}
