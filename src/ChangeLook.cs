/*
 * Gives the object it sits on a look, choosing its material, sprite and attached prop from
 * GameManager's selection indices (inlevel, incar, inperso, inweapon), at random, or from
 * character stats, as the boolean flags direct. refresh runs once shortly after Start, and
 * create_stuff runs on each btplay.OnResest event while the object is enabled. The attached prop
 * is held in gotmask: set_mask, change_mask and change_mask_moin destroy the current one before
 * instantiating another and write the chosen index to GameManager.me.inweapon, which refresh reads
 * back, while destroy_mask sets it to -1. Sliders built by check edit blend shapes on skin and
 * copy the weights into GameManager.me.custom_skin, which set_skin applies again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
 public class ChangeLook : MonoBehaviour {

  /// <summary>
  /// Material index chosen by refresh; it may exceed mat.Length, so every use wraps it with %
  /// mat.Length.
  /// </summary>
  public int Select = 0;
   public  bool take_mesh;
  public  bool random;
  public  bool bylevel = false;
    public bool incar = false;
    public bool inperso = false;
    public bool inweapon = false;

  public HumanBodyBones Ikpos;
    public GameObject Ikobj;
  /// <summary>
  /// Points to whichever instance ran Awake last.
  /// </summary>
  public static ChangeLook me { get; private set; }
 public  List<int> blend ;
 public  List<string> blendname ;
 public  Slider slide;

 public  GameObject Root;
 public  SkinnedMeshRenderer skin;
 public  MeshRenderer MeshRender;
  public  Animator meca;
   public  Mesh mesh;
   public  GameObject head;
     public Material[] mat;
  public GameObject[] obj_mask;
    public GameObject gotmask;
  

    public GameObject boot_Left;
    public GameObject boot_right;
  public   Image img;
  public   Sprite[] spr;

    public string set_textue;
    public Material this_mat;
    public Texture2D[] texture_for_mat;

    public bool create_weapon;

  /// <summary>
  /// Slot number; in set_mask, values 0 to 3 pick the stat (atk, def, nitro, speed) that chooses
  /// the prop.
  /// </summary>
  public  int iam=0;

 
 void Awake()
  {
      me = this;
  }

  /// <summary>
  /// While true, set_iam ignores its argument and iam keeps its inspector value.
  /// </summary>
  public bool iamfix = true;
   /// <summary>
   /// Subscribing here and unsubscribing in OnDisable means a disabled or destroyed object receives
   /// no reset calls.
   /// </summary>
   void OnEnable()
    {
         btplay.OnResest += reset;
    }
  void OnDisable()
    {
          btplay.OnResest -= reset;
    }


   void reset(int number)
    {
        create_stuff();
    }

    /// <summary>
    /// Sums the four stats of perso[iam] and wraps the sum by obj_mask.Length, e.g. 2+3+1+0 = 6
    /// with 4 props gives 2; set_mask replaces this value when iam is 0 to 3, so it only decides
    /// the prop for other iam values. An empty obj_mask makes the modulo throw.
    /// </summary>
    public void create_stuff()
    {
        int mask = GameManager.me.perso[this.iam].atk + GameManager.me.perso[this.iam].def + GameManager.me.perso[this.iam].speed + GameManager.me.perso[this.iam].nitro;
        set_mask(mask% obj_mask.Length);
    }
	 /// <summary>
	 /// refresh runs on a later frame rather than inside Start; the second yield adds nothing after
	 /// it.
	 /// </summary>
	 IEnumerator Start ()
    {
        yield return new WaitForSeconds(0.01f);
       refresh();
     
        yield return new WaitForSeconds(0);
        
    }

    public void set_iam(int i)
    {
        if (!iamfix)
        {
            iam = i;
        }
    }

    /// <summary>
    /// The Select steps run in order, so when several flags are set the last one wins: with random
    /// and inperso both true, Select ends up as GameManager.me.inperso.
    /// </summary>
    public void refresh()
    {
        // Fetched again on each call; with no child SkinnedMeshRenderer it is null and the
        // material step below is skipped.
        skin = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

        if (random)
        {
            Select = Random.Range(0, mat.Length);
        }
        if (mat.Length!=0&&bylevel)
        {
            Select = GameManager.me.inlevel % mat.Length;
        }
        if (incar)
        {
            Select = GameManager.me.incar;
        }

        if (inperso)
        {
            Select = GameManager.me.inperso;
        }
        // Without take_mesh, MeshRender keeps whatever was assigned in the inspector.
        if (take_mesh)
            {
                MeshRender = this.gameObject.GetComponentInChildren<MeshRenderer>();

            }
       

        // Needs a humanoid Animator with Ikpos mapped, since GetBoneTransform returns null
        // otherwise; the copy is parented to the bone so it follows the animation.
        if (meca!=null&&Ikobj!=null)
        {
       Transform body = meca.GetBoneTransform(  this.Ikpos);
            this.gotmask = Instantiate(this.Ikobj, body.transform.position, body.transform.rotation);
            this.gotmask.transform.parent = body.transform;

        }



        if (MeshRender!=null)
        {
           int mask = GameManager.me.car[GameManager.me.incar].atk + GameManager.me.car[GameManager.me.incar].def + GameManager.me.car[GameManager.me.incar].speed + GameManager.me.car[GameManager.me.incar].nitro;
            // For example, Select 5 with 3 materials gives mat[2].
            MeshRender.material = mat[(Select)% mat.Length];
     
        }


        if (obj_mask.Length != 0&&inweapon&&GameManager.me.inweapon != -1)
        {
            // Only activates the chosen object, none after destroy_mask (-1). Objects activated by
            // earlier calls stay active.
            obj_mask[GameManager.me.inweapon% obj_mask.Length].SetActive(true);

        }
        if (create_weapon)
        {
            set_mask(GameManager.me.inweapon);
        }



        if (skin!=null)
        {
            set_this_mat(Select);
        }



        // Assigns one of texture_for_mat, picked at random, to the shader property named by
        // set_textue on this_mat.
        if (set_textue != string.Empty)
        {
            this_mat.SetTexture(set_textue, texture_for_mat[Random.Range(0, texture_for_mat.Length)]);
        }


        // The sprite steps also run in order, so a later one replaces the sprite set by an earlier
        // one.
        if (img!=null)
        {

            if (random)
            {
                set_random_sprite();
            }
            if (bylevel)
            {
            set_sprite_by_level();
            }
            if (inperso)
            {
    
                set_this_sprite(spr[GameManager.me.inperso% spr.Length]);
            }
            // The -1 check matters because in C# -1 % n is -1, which would index outside spr.
            if (inweapon&&GameManager.me.inweapon != -1)
            {
               
                set_this_sprite(spr[GameManager.me.inweapon% spr.Length]);
            }
        }
    }
    public void set_sprite_by_level()
    {
        
        img.sprite = spr[GameManager.me.inlevel % spr.Length];
    }
    public void set_this_sprite(Sprite sp)
    {

        img.sprite = sp;
    }
    public void set_random_sprite()
    {

        img.sprite = spr[Random.Range(0, spr.Length)];
    }
    /// <summary>
    /// Adds poids to blend shapes 1 and 2, each clamped to 0..100 after truncation to int: weights
    /// 95 and 40 with poids 10 become 100 and 50.
    /// </summary>
    public void addpoids(int poids)
    {
        {
            var richess = (int)skin.GetBlendShapeWeight(1);
            var gros = (int)skin.GetBlendShapeWeight(2);

            richess = Mathf.Clamp(richess + poids, 0, 100);
            gros = Mathf.Clamp(gros + poids, 0, 100);

            Debug.Log(gros + "Trop rigolo" + richess);
            skin.SetBlendShapeWeight(1, richess);
            skin.SetBlendShapeWeight(2, gros);
        }
        
    }
    /// <summary>
    /// Lowers life by one but resets it to 1 when it reaches zero or below, so this method never
    /// leaves life under 1.
    /// </summary>
    void timing()
    {
        GameManager.me.life = GameManager.me.life  - 1;

        if (GameManager.me.life<=0)
        {
            GameManager.me.life = 1;
        }
    }

    /// <summary>
    /// Reports 10 plus the weights of shapes 1 and 2: weights 30 and 20 give "Weight60".
    /// </summary>
    public void cacul_poids()
    {
        int poids = 10;
        poids += (int)skin.GetBlendShapeWeight(1);
        poids += (int)skin.GetBlendShapeWeight(2);
        easy.me.info = "Weight" + poids.ToString();
    }
    public bool onetime;
    /// <summary>
    /// onetime makes this build the sliders once per object; it makes one slider per blend shape
    /// except the last, naming each clone with its shape index for slide_Update to parse.
    /// </summary>
    public void check()
    {
        if (onetime == true)
        {

            return;
        }
        onetime = true;
        for (int i = 0; i < mesh.blendShapeCount-1; i++)
        {
            blend.Add(0);
            GameObject newslide = Instantiate(slide.gameObject);
            newslide.transform.SetParent(Root.transform);
            newslide.transform.localScale = Vector3.one;
            Slider s = newslide.GetComponent<Slider>();
            s.gameObject.SetActive(true);
            s.gameObject.name = i.ToString();
            Debug.Log("Ok" + i);
            // The C# for variable is shared by all the lambdas, so each iteration copies it into
            // next.
            int next = i;
            Text txt = newslide.GetComponentInChildren<Text>();
            txt.text = mesh.GetBlendShapeName(i);
            s.onValueChanged.AddListener((float v) => {
                slide_Update(next, s);
            });
        }
    }

    public void set_skin()
    {
        // Assigns the GameManager list itself, not a copy, so slider edits later write straight
        // into custom_skin; it must hold at least blendShapeCount - 1 entries.
        blend = GameManager.me.custom_skin;


        for (int i = 0; i < mesh.blendShapeCount-1; i++)
        {
            skin.SetBlendShapeWeight(i, blend[i]);
        }
    }

    /// <summary>
    /// -1 means no prop: refresh and set_mask both skip it.
    /// </summary>
    public void destroy_mask()
    {
        if (gotmask!=null)
        {
       Destroy(this.gotmask);
        }
        GameManager.me.inweapon = -1;
    }

    /// <summary>
    /// With -1 it only removes the current prop and leaves inweapon unchanged. For iam 1 with def 7
    /// and 3 props, it attaches obj_mask[1] yet stores the unwrapped 7 in inweapon.
    /// </summary>
    public void set_mask(int select)
    {
      
        if (gotmask != null)
        {
            Destroy(this.gotmask);
        }

        if (select == -1)
        {
            return;
        }

        if (iam == 0)
        {
            select = GameManager.me.perso[GameManager.me.inperso].atk;
        }
        if (iam == 1)
        {
            select = GameManager.me.perso[GameManager.me.inperso].def;
        }
        if (iam == 2)
        {
            select = GameManager.me.perso[GameManager.me.inperso].nitro;
        }
        if (iam == 3)
        {
            select = GameManager.me.perso[GameManager.me.inperso].speed;
        }
        Debug.Log("select" + select);
        GameObject mask = obj_mask[select % obj_mask.Length];
        this.gotmask = Instantiate(mask, this.transform.position, this.transform.rotation);
        gotmask.transform.parent = this.transform;

        // DontRequireReceiver lets props without a Set_iam method be attached without an error.
        gotmask.SendMessage("Set_iam", this.iam, SendMessageOptions.DontRequireReceiver);


        
        // Setting parent keeps the world transform, so localScale is set back to the prefab's own
        // value relative to the new parent.
        gotmask.transform.localScale = mask.transform.localScale;
        GameManager.me.inweapon = select;
    }
    public void change_mask()
    {
        if (this.gotmask != null)
        {
            Destroy(this.gotmask);
        }
        // Steps forward and wraps: inweapon 2 with 3 props gives 0, and -1 gives 0.
        int select = (GameManager.me.inweapon + 1) % obj_mask.Length;
        Debug.Log("select" + select);
        GameObject mask = obj_mask[select];
        this.gotmask = Instantiate(mask, this.head.transform.position, this.head.transform.rotation);
        gotmask.transform.parent = this.head.transform;
        gotmask.transform.localScale = mask.transform.localScale;
        GameManager.me.inweapon = select;

    }
    public void change_mask_moin()
    {
        if (this.gotmask != null)
        {
            Destroy(this.gotmask);
        }
        // The double modulo keeps the index non-negative: inweapon 0 with 3 props gives (-1 + 3) %
        // 3 = 2.
        int select = ((GameManager.me.inweapon -1 ) % obj_mask.Length + obj_mask.Length) % obj_mask.Length;

        GameObject mask = obj_mask[select];
        this.gotmask = Instantiate(mask, this.head.transform.position, this.head.transform.rotation);
        gotmask.transform.parent = this.head.transform;
        // Unlike change_mask, this adds the prefab's own position and rotation as a world-space
        // offset from the head.
        gotmask.transform.position += mask.transform.position;
        gotmask.transform.eulerAngles += mask.transform.eulerAngles;
        gotmask.transform.localScale = mask.transform.localScale;
        
        GameManager.me.inweapon = select;

    }
    public void set_mat_random()
    {

        skin.material = mat[Random.Range(0, mat.Length)];
    }
    public void set_mat()
    {

        skin.material = mat[GameManager.me.inlevel%mat.Length];
    }
    public void set_this_mat(int select)
    {

        skin.material = mat[select% mat.Length];


    }
    /// <summary>
    /// Cycles inperso through the materials and saves it: inperso 2 with 3 materials becomes 0.
    /// </summary>
    public void change_mat()
    {
        int matid = (GameManager.me.inperso + 1) % mat.Length;
        GameManager.me.inperso = matid;
        skin.material = mat[GameManager.me.inperso];
    }

  public void slide_Update(int index, Slider  slid)
    {
        Debug.Log(slid.name + "Slide Update" + index);
        // The shape index comes from the slider's name, not from the index argument.
        int shape = int.Parse(slid.name);
        // The value is stored in blend truncated to int, and because blend is the same list as
        // custom_skin after set_skin, the copy below only matters before set_skin has run.
        skin.SetBlendShapeWeight(shape, slid.value);
        blend[shape] = (int)slid.value;
        GameManager.me.custom_skin = blend;
    }

    // Update is called once per frame
    void Update () {
	
	}

}
