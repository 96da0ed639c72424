/*
 * Attribute that stores a foldout group name and a foldEverything flag, which defaults to false.
 */
using UnityEngine;

namespace Homebrew
{
    public class FoldoutAttribute : PropertyAttribute
    {
        public string name;
        public bool foldEverything;

        public FoldoutAttribute(string name, bool foldEverything = false)
        {
            this.foldEverything = foldEverything;
            this.name = name;
        }
    }
}
