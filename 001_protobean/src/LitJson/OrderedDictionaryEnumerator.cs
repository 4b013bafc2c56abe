/*
 * Adapts a generic enumerator of string-to-JsonData pairs to the non-generic
 * IDictionaryEnumerator, yielding pairs in whatever order the wrapped enumerator gives them.
 * Entry, Key and Value read its current pair, and MoveNext and Reset forward to it.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
{
    IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

    public object Current
    {
        get { return Entry; }
    }

    public DictionaryEntry Entry
    {
        get
        {
            // Each read builds a fresh DictionaryEntry from the current pair, and Current returns
            // that same value through Entry.
            KeyValuePair<string, JsonData> curr = list_enumerator.Current;
            return new DictionaryEntry(curr.Key, curr.Value);
        }
    }

    public object Key
    {
        get { return list_enumerator.Current.Key; }
    }

    public object Value
    {
        get { return list_enumerator.Current.Value; }
    }

    public OrderedDictionaryEnumerator(
        IEnumerator<KeyValuePair<string, JsonData>> enumerator)
    {
        list_enumerator = enumerator;
    }

    public bool MoveNext()
    {
        return list_enumerator.MoveNext();
    }

    public void Reset()
    {
        list_enumerator.Reset();
    }
}
}
