// Stand-in for cakeslice.Outline (cakeslice Outline Effect asset): marks a renderer for outlining; a plain holder
// of its values (the image effect that draws it is not stood in).
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour
    {
        public bool eraseRenderer;
    }
}
