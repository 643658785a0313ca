/*
 * Serializable conversation data: speaker name, three icon materials and ordered sentences.
 */
using UnityEngine;
[System.Serializable]
public class Dialogue 
{
public Material icon1;
public Material icon2;
public Material icon3;
public string name;
[TextArea(3,10)]
public string[] sentences;
}
