/*
 * Shifts each character's quad horizontally in a Text mesh by a spacing scaled to font size. The
 * text is split into lines on '\n', and each line is offset according to its left, centre or right
 * alignment. The code assumes four consecutive vertices per character and one extra quad per line
 * break. It stops as soon as the vertex list runs out.
 */
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Space characters using a fixed-width layout where the distance between characters is
    /// determined by a fixed spacing value (which can be negative).
    /// Works for characters sizes within a single line, or for wrapping multiple lines of text
    /// </summary>

    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseVertexEffect
    {
        [SerializeField]
        private float m_spacing = 0f;

        protected LetterSpacing() { }

        /// <summary>
        /// Marks the graphic's vertices dirty only on a real change, so the mesh is rebuilt with
        /// the new spacing.
        /// </summary>
        public float spacing { get { return m_spacing; } set { if (m_spacing == value) return; m_spacing = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            // When the effect is inactive, the mesh is left unmodified.
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }

            var strs = text.text.Split('\n');

            Vector3 vec;
            // Spacing is in hundredths of the font size: spacing 10 at fontSize 30 gives 3 units
            // between characters.
            float letter_offset = spacing * text.fontSize / 100;
            float alignment_factor = 0;
            int letter_offset_count = 0;

            // Alignments sharing a horizontal side share a factor, so vertical placement does not
            // affect the shift.
            switch (text.alignment)
            {
                case TextAnchor.LowerLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    alignment_factor = 0.0f;
                    break;
                case TextAnchor.LowerCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.UpperCenter:
                    alignment_factor = 0.5f;
                    break;
                case TextAnchor.LowerRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    alignment_factor = 1.0f;
                    break;
            }

            for (int j = 0; j < strs.Length; j++)
            {
                string str = strs[j];
                // Shifts the whole line back by a share of its added width. For "abc" with offset
                // 3 centred, xoffset = 2*3*0.5 = 3, so the characters move -3, 0 and +3 and stay
                // centred.
                float xoffset = ((str.Length - 1) * letter_offset) * alignment_factor;

                for (int i = 0; i < str.Length; ++i)
                {
                    // Character quad k occupies vertices 4k to 4k+3.
                    int element_offset_start = letter_offset_count * 4;
                    int element_offset_end = letter_offset_count * 4 + 1;
                    int element_offset_right_side_end = letter_offset_count * 4 + 2;
                    int element_offset_left_side_end = letter_offset_count * 4 + 3;

                    // Returns when the mesh holds fewer quads than characters, leaving the
                    // remaining vertices unchanged.
                    if (element_offset_left_side_end > (verts.Count - 1))
                        return;

                        var v = verts[element_offset_start];
                        var v1 = verts[element_offset_end];
                        var v2 = verts[element_offset_right_side_end];
                        var v3 = verts[element_offset_left_side_end];

                        // Character i moves right by i offsets, less the line's alignment shift.
                        vec = Vector3.right * ((letter_offset * i) - xoffset);
                        v.position += vec;
                        v1.position += vec;
                        v2.position += vec;
                        v3.position += vec;

                        // UIVertex is a struct, so the modified copies must be written back into
                        // the list.
                        verts [element_offset_start] = v;
                        verts [element_offset_end] = v1;
                        verts [element_offset_right_side_end] = v2;
                        verts [element_offset_left_side_end] = v3;

                    letter_offset_count++;
                }

                // Skips one quad per line, since Split removed the '\n' characters but the count
                // assumes each one still occupies four vertices.
                letter_offset_count++;
            }
        }
    }
}
