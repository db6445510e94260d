/*
 * Keeps a blob shadow on the ground plane under a hero. initRootShadow picks the transform to
 * follow and resets the shadow colour. LateUpdate then copies that transform's x and z each frame,
 * keeping y at 0.
 */
using UnityEngine;

public class ShadowBlob : MonoBehaviour
{
    /// <summary>
    /// Shadow colours: alpha 0.7 for a visible shadow, alpha 0 for a fully faded one.
    /// </summary>
    public static Color shadow_normal  = new Color(1.0f, 1.0f, 1.0f, 0.7f);
    public static Color shadow_death   = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    public Material shadow_mat;
     Transform      cur_transform;
     Transform      hero_root;
	
    void Awake ()
    {
        cur_transform = transform;
    }

    public void initRootShadow(Transform root)
    {
        hero_root = root;

        if (shadow_mat == null)
        {
            // Without an assigned material, the first child MeshRenderer's material is used;
            // reading .material gives that renderer its own instance.
            shadow_mat = GetComponentInChildren<MeshRenderer>().material;
        }

        shadow_mat.color = shadow_normal;

        setActiveShadow(true);
    }

    public void setActiveShadow(bool enable)
    {
        if (this.gameObject.activeSelf != enable)
            this.gameObject.SetActive(enable);
    }

    void LateUpdate()
    {
        if (hero_root == null)
            return;

        cur_transform.position = new Vector3(hero_root.position.x, 0, hero_root.position.z);
    }
}
