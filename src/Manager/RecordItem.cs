/*
 * An empty class with only a public parameterless constructor.
 */
using UnityEngine;


namespace Manager
{
    public class RecordItem
    {
        public RecordItem() { }

    }
}
