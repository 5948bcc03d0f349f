/*
 * Defines three message records: an ID with one text, an ID with an ordered text list, and an ID
 * with a list of phases. Each phase pairs a text with an optional callback. Both list records
 * create an empty list in their constructor.
 */
using System;
using System.Collections.Generic;

public class MessageModelMaster
{
    public int ID;
    public string Text;

}

public class SequenceMessageModelMaster
{
    public int ID;
    public List<string> Texts;

    public SequenceMessageModelMaster()
    {
        this.Texts = new List<string>();
    }
}

public class SequenceMessageModelExMaster
{
    public int ID;
    public List<Phase> Texts;

    public class Phase
    {
        public String Text = null;
        public Action Handler = null;

        public Phase(String _text, Action _handler)
        {
            Text = _text;
            Handler = _handler;
        }
    }

    public SequenceMessageModelExMaster()
    {
        this.Texts = new List<Phase>();
    }

    /// <summary>
    /// Appends phases in call order; with no callback given, the phase handler stays null.
    /// </summary>
    public void AddText(String text, Action action = null)
    {
        Texts.Add(new Phase(text, action));
    }
}
