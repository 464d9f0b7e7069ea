/*
 * Holds one numbered story variable and saves or restores it as an id followed by its value; the
 * name is not saved.
 */
using System;
using UnityEngine;

/// <summary>
/// Zmienna stanu
/// </summary>
[System.Serializable]
public class AdventureVariable
{
    public int id;
    public int value;

    public String name;
    public void Writer(GameBinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.value);
    }

    public void Read(GameBinaryReader reader) {
        int id = reader.ReadInt32();
        // A mismatched id means the stream is out of step, so loading throws instead of storing a
        // wrong value.
        if (id != this.id) {
            throw new UnityException(string.Format("AdventureVariable.Read: id doesnt match {0} != {1}", this.id, id));
        }
        this.value = reader.ReadInt32();
    }

    public override string ToString() {
        return string.Format("[AdventureVariable] \"{0}\", id: {1}, value: {2}", this.name, id, value);
    }
}
