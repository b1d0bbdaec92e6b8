/*
 * Spawns NumberOfNPC text objects at the world origin in Start, each showing a yellow "@" at font
 * size 96. A SpawnType of 0 builds them with TextMeshPro; any other value uses the legacy TextMesh
 * component with the assigned font.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;

        public int NumberOfNPC = 12;

        public Font TheFont;


        void Awake()
        {

        }


        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro text = go.AddComponent<TextMeshPro>();

                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    // The legacy path reads TheFont twice, so it must be assigned whenever
                    // SpawnType is not 0; its material goes on the renderer so the glyphs draw
                    // from that font's texture.
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh text = go.AddComponent<TextMesh>();
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;

                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
