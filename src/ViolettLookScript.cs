/*
 * Switches a character's outfit. Setting CurrentLook hides every configured look that differs,
 * then shows the matching ones. Showing a look loads fresh material copies from Resources for its
 * renderers and an optional material for violettHandle. Start also copies two NavMeshAgent update
 * flags.
 */
using UnityEngine;

public class ViolettLookScript : MonoBehaviour {
    public bool updatePosition;
    public bool updateRotation;

    public ViolettLook[] violettLooks;
    public Material hiddenMaterial;

    private ViolettNPCConfigurableLook currentLook;
    public ViolettNPCConfigurableLook CurrentLook
    {
        get { return currentLook; }
        // Setting the same look again changes nothing, since each look tracks its own Enabled
        // state and skips repeated enables and disables.
        set { currentLook = value; theLook = value; UpdateLook(); }
    }

    public ViolettNPCConfigurableLook theLook;
    public Renderer violettHandle;


    public string defaultMaterial;

    void Start() {
        GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = updateRotation;
        GetComponent<UnityEngine.AI.NavMeshAgent>().updatePosition = updatePosition;
    }

    private void UpdateLook() {
        if (DebuggerLog.Cutscenes) {
            Debug.Log(string.Format("Setting violett look \"{0}\"", currentLook));
        }

        // Najpierw chowamy wszystko
        for (int i = 0; i < violettLooks.Length; ++i) {
            // Hiding runs first because DisableLook resets violettHandle to defaultMaterial;
            // showing afterwards lets the new look's material win.
            if (currentLook != violettLooks[i].look) {
                DisableLook(violettLooks[i]);
            }
        }

        // I włączamy określoną
        for (int i = 0; i < violettLooks.Length; ++i) {
            if (currentLook == violettLooks[i].look) {
                EnableLook(violettLooks[i]);
            }
        }
    }

    public void EnableLook(ViolettLook look) {
        if (look.Enabled)
            return;
        
        
        // Every enable instantiates new copies of the materials, and a path that fails to load
        // leaves a null slot in the array.
        Material[] materials = LoadMaterials(look.visibleMaterialPaths);
        look.Enabled = true;
        for (int i = 0; i < look.handle.Length; ++i) {
            look.handle[i].gameObject.SetActive(true);
            look.handle[i].sharedMaterials = materials;
            Debug.Log("Handle " + look.handle[i].gameObject.name + " Active " + look.handle[i].gameObject.activeSelf);
        }

        if (!string.IsNullOrEmpty(look.violettMaterial)) {
            Material violett = LoadMaterial(look.violettMaterial);
            violettHandle.sharedMaterial = violett;
        }
    }

   // Dodajemy moznosc wylaczenia materialu
    public void DisableLook(ViolettLook look) {
        if (!look.Enabled)
            return;

        // The replacement array matches the number of configured paths, with hiddenMaterial in
        // every slot.
        Material[] materials = new Material[look.visibleMaterialPaths.Length];
        look.Enabled = false;
        for (int i = 0; i < materials.Length; ++i) {
            materials[i] = hiddenMaterial;
        }

        for (int i = 0; i < look.handle.Length; ++i) {
            look.handle[i].sharedMaterials = materials;
            look.handle[i].gameObject.SetActive(false);
        }

        // violettHandle goes back to defaultMaterial only for a look that had changed it.
        if (!string.IsNullOrEmpty(look.violettMaterial)) {
            Material violett = LoadMaterial(defaultMaterial);
            violettHandle.sharedMaterial = violett;
        }
    }

    private Material[] LoadMaterials(string[] paths) {
        Material[] confMaterials = new Material[paths.Length];

        for (int i = 0; i < paths.Length; ++i) {
            Debug.Log(paths[i]);
            Material mat = null;
            // A path that cannot be found gives null, which is logged and left in place.
            mat = Resources.Load<Material>(paths[i]);
            Debug.Log("Math path: "+ paths[i]);
            if (mat != null)
                confMaterials[i] = Instantiate(mat);
            else
                Debug.LogWarning(string.Format("Material {0} not found", (paths[i])));
        }

        return confMaterials;
    }   
  
    private Material LoadMaterial(string path) {
        Material confMaterial = null;
        
            confMaterial = Resources.Load<Material>(path);
        Debug.Log("Math path2: " + path);
            if (confMaterial != null)
            confMaterial = Instantiate(confMaterial);
            else
                Debug.LogWarning(string.Format("Material {0} not found", (path)));
        

        return confMaterial;
    }
}
