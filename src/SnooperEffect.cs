/*
 * Switches shaders and colours on scene, enemy, person and terrain materials between a normal look
 * and a two-colour snooper look. Start applies the normal setup. Setting snooperEffect switches
 * the materials and then passes the same flag to each living enemy's EnemySet. The Material assets
 * are changed in place, so every renderer that shares one changes at once. m_Materials and
 * m_MaterialTextures are read by the same index, so the texture list must be at least as long and
 * in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnooperEffect : MonoBehaviour {

    public Material m_EnemyMaterial;
    public Texture m_EnemyTextrue;

    public Material m_EnemyBossMaterial;
    public Texture m_EnemyBossTexutre;

    public Material m_EnemyBossGunMaterial;
    public Texture m_EnemyBossGunTexutre;

    public Material m_EnemyBossKnifeMaterial;
    public Texture m_EnemyBossKnifeTexutre;

    public Material m_EnemyHeavyMaterial;
    public Texture m_EnemyHeavyTexutre;

    public Material m_EnemyHeavyHeadMaterial;
    public Texture m_EnemyHeavyHeadTexutre;

    public Material m_EnemyHeavyBodyMaterial;

    public Material m_PersonMaterial;
    public Texture m_PersonTextrue;

    public Material m_PersonMaterial2;
    public Texture m_PersonTextrue2;

    public Material m_BoxMaterial;
    public Texture m_BoxTextrue;

    public Material m_EnemyGun;
    public Material m_EnemyGunAim;

    /// <summary>
    /// Optional; every terrain step is skipped when this is null.
    /// </summary>
    public Terrain m_Terrain;

    /// <summary>
    /// Scene materials handled by name. Entry i is paired with m_MaterialTextures[i] in snooper
    /// mode.
    /// </summary>
    public List<Material> m_Materials = new List<Material>();
    public List<Texture> m_MaterialTextures = new List<Texture>();

	// Use this for initialization
	void Start () {

        SnooperInit();

	}


    /// <summary>
    /// Sets the normal look once at start. The off branch of snooperMaterial repeats these same
    /// steps.
    /// </summary>
    private void SnooperInit()
    {
        Color materialColor = new Color(1, 1, 1, 1);

        // Grey tint at 0.4, given only to the two materials matched in the colour check below.
        Color hostColor = new Color(0.4f, 0.4f, 0.4f, 1);

        foreach (Material M in m_Materials)
        {
            // Names are compared exactly and case-sensitively with string.Equals. A material
            // renamed or missing from these lists falls to the Mobile/Diffuse branch.
            if (M.name.Equals("2_beijing") || M.name.Equals("4_cao_xiao") || M.name.Equals("17_huanjingA")
                || M.name.Equals("18_huanjingB") || M.name.Equals("19_huanjingC")
                || M.name.Equals("20_huanjingD") || M.name.Equals("21_huanjingE")
                || M.name.Equals("26_lvshu") || M.name.Equals("44_shuyeA")
                || M.name.Equals("45_tengman") || M.name.Equals("53_yuanshan")
                || M.name.Equals("58_zhedangwu_shiqiang") || M.name.Equals("60_zhongyuanshan"))
            {
                M.shader = Shader.Find("Transparent/Diffuse");
            }
            else if (M.name.Equals("52_youtong_c") || M.name.Equals("28_muxiang2_c_1") || M.name.Equals("29_muxiang_c_1")){
                M.shader = Shader.Find("Self-Illumin/Diffuse");
            }
            else
            {
                M.shader = Shader.Find("Mobile/Diffuse");
            }

            // This check is separate from the shader choice, so these two names get both the
            // self-illuminated shader and the grey tint.
            if (M.name.Equals("28_muxiang2_c_1") || M.name.Equals("29_muxiang_c_1"))
            {
                M.SetColor("_Color", hostColor);
            }
            else
            {
                M.SetColor("_Color", materialColor);
            }
        }

        

        // Enemy, weapon and person materials all get the self-illuminated shader with a white
        // _Color.
        m_EnemyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyMaterial.SetColor("_Color", materialColor);

        m_EnemyBossMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyBossMaterial.SetColor("_Color", materialColor);

        m_EnemyBossGunMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyBossGunMaterial.SetColor("_Color", materialColor);

        m_EnemyBossKnifeMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyBossKnifeMaterial.SetColor("_Color", materialColor);

        m_EnemyHeavyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyHeavyMaterial.SetColor("_Color", materialColor);

        m_EnemyHeavyHeadMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyHeavyHeadMaterial.SetColor("_Color", materialColor);

        m_EnemyHeavyBodyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyHeavyBodyMaterial.SetColor("_Color", materialColor);

        m_EnemyGun.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyGun.SetColor("_Color", materialColor);

        m_EnemyGunAim.shader = Shader.Find("Self-Illumin/Diffuse");
        m_EnemyGunAim.SetColor("_Color", materialColor);

        m_PersonMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
        m_PersonMaterial.SetColor("_Color", materialColor);

        m_PersonMaterial2.shader = Shader.Find("Self-Illumin/Diffuse");
        m_PersonMaterial2.SetColor("_Color", materialColor);

        // Clearing materialTemplate and choosing the built-in legacy type undoes the custom
        // terrain material set in snooper mode.
        if (m_Terrain != null)
        {
            m_Terrain.materialTemplate = null;
            m_Terrain.materialType = Terrain.MaterialType.BuiltInLegacyDiffuse;
        }
    }

    /// <summary>
    /// Write-only. Setting it restyles the shared materials first, then updates the enemies.
    /// </summary>
    public bool snooperEffect
    {
        set
        {
            snooperMaterial(value);

            // Walks the values of the controller's enemy dictionary. Enemies with Blood at or
            // below 0, or without an EnemySet component, are left as they are.
            foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
            {
                if (enemy.m_enemyHealth.Blood > 0)
                {
                  EnemySet enemySet = enemy.GetComponent<EnemySet>();
                  if(enemySet != null)
                  {
                      enemySet.setSnooper(value);
                  }
                }
            }

        }
    }

    private void snooperMaterial(bool isOpen)
    {

        // True applies the snooper look; false repeats the SnooperInit setup.
        if (isOpen)
        {
            // materialColor is the _Color for every scene material. materialColor2 and
            // materialColor3 are the two _Color2 choices for scene materials. materialColor4 and
            // materialColor5 form the colour pair used for characters.
            Color materialColor = new Color(0.015686275f, 0.13725491f, 0.16078432f, 1);
            Color materialColor2 = new Color(0.16078432f, 0.09803922f, 0.2784314f, 1);
            Color materialColor3 = new Color(0.09803922f, 0.078431375f, 0.13333334f, 1);

            Color materialColor4 = new Color(1f, 1f, 1, 1);
            Color materialColor5 = new Color(1f, 0.2627451f, 0f, 1);

            for (int i = 0; i < m_Materials.Count; i++)
            {

                string materilName = m_Materials[i].name;
                // This one scene material gets the person shader and the character colour pair
                // instead of the scene treatment.
                if (materilName.Equals("52_youtong_c"))
                {
                    // A temporary Material is built here only to read its shader. Only the shader
                    // is copied to the shared material, and the colours are set on the shared
                    // material directly.
                    Material personMaterial = new Material(Shader.Find("erpaoshou/snooper_person"));
                    personMaterial.SetTexture("_MainTex", m_MaterialTextures[i]);

                    m_Materials[i].SetColor("_Color", materialColor4);
                    m_Materials[i].SetColor("_Color2", materialColor5);
                    m_Materials[i].shader = personMaterial.shader;
                }
                else
                {
                    Material sceneMaterial = new Material(Shader.Find("erpaoshou/snooper_scene"));
                    sceneMaterial.SetTexture("_MainTex", m_MaterialTextures[i]);

                    m_Materials[i].SetColor("_Color", materialColor);

                    // These seven names take materialColor3 as _Color2; every other scene material
                    // takes materialColor2.
                    if (materilName.Equals("22_huochetiegui_c") || materilName.Equals("23_huochetou")
                        || materilName.Equals("46_tianqiao") || materilName.Equals("47_tianqiaozhuti_c")
                        || materilName.Equals("54_zhanche2_c") || materilName.Equals("55_zhanche_c")
                        || materilName.Equals("62_huozhedizuo"))
                    {
                        m_Materials[i].SetColor("_Color2", materialColor3);
                    }
                    else
                    {
                        m_Materials[i].SetColor("_Color2", materialColor2);
                    }

                    m_Materials[i].shader = sceneMaterial.shader;

                }
               
            }

            // The enemy and boss materials switch to the person shader with the same colour pair
            // as the person materials.
            Material enemy = new Material(Shader.Find("erpaoshou/snooper_person"));
            enemy.SetTexture("_MainTex", m_EnemyTextrue);
            enemy.SetColor("_Color", materialColor4);
            enemy.SetColor("_Color2", materialColor5);
            m_EnemyMaterial.shader = enemy.shader;
            m_EnemyMaterial.SetColor("_Color", materialColor4);
            m_EnemyMaterial.SetColor("_Color2", materialColor5);

            Material enemyBoss = new Material(Shader.Find("erpaoshou/snooper_person"));
            enemyBoss.SetTexture("_MainTex", m_EnemyBossTexutre);
            enemyBoss.SetColor("_Color", materialColor4);
            enemyBoss.SetColor("_Color2", materialColor5);
            m_EnemyBossMaterial.shader = enemyBoss.shader;
            m_EnemyBossMaterial.SetColor("_Color", materialColor4);
            m_EnemyBossMaterial.SetColor("_Color2", materialColor5);

            // The boss weapons, the heavy enemy, its head and both gun materials drop to
            // Mobile/Diffuse. Among the enemy parts only the heavy body gets the snooper shader.
            m_EnemyBossGunMaterial.shader = Shader.Find("Mobile/Diffuse");
            m_EnemyBossKnifeMaterial.shader = Shader.Find("Mobile/Diffuse");

            m_EnemyHeavyMaterial.shader = Shader.Find("Mobile/Diffuse");
            m_EnemyHeavyHeadMaterial.shader = Shader.Find("Mobile/Diffuse");
            m_EnemyGun.shader = Shader.Find("Mobile/Diffuse");
            m_EnemyGunAim.shader = Shader.Find("Mobile/Diffuse");

            // The heavy body's temporary material uses the boss texture.
            Material enemyBoss2 = new Material(Shader.Find("erpaoshou/snooper_person"));
            enemyBoss2.SetTexture("_MainTex", m_EnemyBossTexutre);
            enemyBoss2.SetColor("_Color", materialColor4);
            enemyBoss2.SetColor("_Color2", materialColor5);
            m_EnemyHeavyBodyMaterial.shader = enemyBoss2.shader;
            m_EnemyHeavyBodyMaterial.SetColor("_Color", materialColor4);
            m_EnemyHeavyBodyMaterial.SetColor("_Color2", materialColor5);

            Material person1 = new Material(Shader.Find("erpaoshou/snooper_person"));
            person1.SetTexture("_MainTex", m_PersonTextrue);
            person1.SetColor("_Color", materialColor4);
            person1.SetColor("_Color2", materialColor5);
            m_PersonMaterial.shader = person1.shader;
            m_PersonMaterial.SetColor("_Color", materialColor4);
            m_PersonMaterial.SetColor("_Color2", materialColor5);

            Material person2 = new Material(Shader.Find("erpaoshou/snooper_person"));
            person2.SetTexture("_MainTex", m_PersonTextrue2);
            person2.SetColor("_Color", materialColor4);
            person2.SetColor("_Color2", materialColor5);
            m_PersonMaterial2.shader = person2.shader;
            m_PersonMaterial2.SetColor("_Color", materialColor4);
            m_PersonMaterial2.SetColor("_Color2", materialColor5);

            // A new material with the scene colour pair becomes the terrain template.
            // MaterialType.Custom has to be set for Unity to use materialTemplate.
            if (m_Terrain != null)
            {
                Material terrain = new Material(Shader.Find("erpaoshou/snooper_scene"));
                terrain.SetColor("_Color", materialColor);
                terrain.SetColor("_Color2", materialColor2);

                m_Terrain.materialType = Terrain.MaterialType.Custom;
                m_Terrain.materialTemplate = terrain;
            }
        }
        else
        {
            Color materialColor = new Color(1f, 1f, 1f, 1);
            Color hostColor = new Color(0.4f, 0.4f, 0.4f, 1);


            // Identical to SnooperInit, so a change to either name list or colour needs the same
            // change in both places.
            foreach (Material M in m_Materials)
            {
                if (M.name.Equals("2_beijing") || M.name.Equals("4_cao_xiao") || M.name.Equals("17_huanjingA")
                    || M.name.Equals("18_huanjingB") || M.name.Equals("19_huanjingC")
                    || M.name.Equals("20_huanjingD") || M.name.Equals("21_huanjingE")
                    || M.name.Equals("26_lvshu") || M.name.Equals("44_shuyeA")
                    || M.name.Equals("45_tengman") || M.name.Equals("53_yuanshan")
                    || M.name.Equals("58_zhedangwu_shiqiang") || M.name.Equals("60_zhongyuanshan"))
                {
                    M.shader = Shader.Find("Transparent/Diffuse");
                }
                else if (M.name.Equals("52_youtong_c") || M.name.Equals("28_muxiang2_c_1") || M.name.Equals("29_muxiang_c_1")){
                    M.shader = Shader.Find("Self-Illumin/Diffuse");
                }
                else
                {
                    M.shader = Shader.Find("Mobile/Diffuse");
                }

                if (M.name.Equals("28_muxiang2_c_1") || M.name.Equals("29_muxiang_c_1"))
                {
                    M.SetColor("_Color", hostColor);
                }
                else
                {
                    M.SetColor("_Color", materialColor);
                }
            }

            m_EnemyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyMaterial.SetColor("_Color", materialColor);

            m_EnemyBossMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyBossMaterial.SetColor("_Color", materialColor);

            m_EnemyBossGunMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyBossGunMaterial.SetColor("_Color", materialColor);

            m_EnemyBossKnifeMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyBossKnifeMaterial.SetColor("_Color", materialColor);

            m_EnemyHeavyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyHeavyMaterial.SetColor("_Color", materialColor);

            m_EnemyHeavyHeadMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyHeavyHeadMaterial.SetColor("_Color", materialColor);

            m_EnemyHeavyBodyMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyHeavyBodyMaterial.SetColor("_Color", materialColor);

            m_EnemyGun.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyGun.SetColor("_Color", materialColor);

            m_EnemyGunAim.shader = Shader.Find("Self-Illumin/Diffuse");
            m_EnemyGunAim.SetColor("_Color", materialColor);

            m_PersonMaterial.shader = Shader.Find("Self-Illumin/Diffuse");
            m_PersonMaterial.SetColor("_Color", materialColor);

            m_PersonMaterial2.shader = Shader.Find("Self-Illumin/Diffuse");
            m_PersonMaterial2.SetColor("_Color", materialColor);

            // Returns the terrain to the built-in diffuse material, the same state SnooperInit
            // leaves it in.
            if (m_Terrain != null)
            {
                m_Terrain.materialTemplate = null;
                m_Terrain.materialType = Terrain.MaterialType.BuiltInLegacyDiffuse;
            }
        }
       
       
    }
}
