/*
 * Asset holding a list of id and message string pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Message
{
    public String id;
    public String msg;
}

public class MessageAsset : ScriptableObject
{
    public List<Message> Messages;

    public void Initialize()
    {
    }
}
