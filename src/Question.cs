/*
 * Holds one question as a string payload, an int layer order and an int answer.
 */
using UnityEngine;

public class Question
{
    public string Data { get; set; }
    public int  OrderLayer { get; set; }
    public int Answer { get; set; }
}
