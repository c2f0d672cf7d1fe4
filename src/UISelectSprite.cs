/*
 * Fills a grid with one SpritePanel for each pet marked for sale, in PetData order, when the
 * object awakes.
 */
using UnityEngine;

public class UISelectSprite : MonoBehaviour
{

    public GameObject m_scroll;
    public GameObject m_grid;
    // Use this for initialization
    void Awake()
    {
        InitSprite();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitSprite()
    {
        int newNum = 0;
        for (int i = 0; i < PetData.petInfo.Count; i++)
        {
            if (PetData.petInfo[i].m_isSell)
            {
                GameObject obj = null;
                // Existing children are reused by position, and a Sprite_Show prefab is loaded
                // only when the grid runs out. Children beyond that count are left untouched.
                if (m_grid.transform.childCount <= newNum)
                {
                    obj = NGUITools.AddChild(m_grid, Resources.Load<GameObject>("Prefabs/UI/Sprite_Show"));
                }
                else
                {
                    obj = m_grid.transform.GetChild(newNum).gameObject;
                }            
                newNum++;
                SpritePanel panel = obj.GetComponent<SpritePanel>();

                panel.SetPetInfo(PetData.petInfo[i].m_type);
            }
        }
    }
}
