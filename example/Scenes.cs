// The game's three scenes, built as Unity would load them: objects with the project's real
// components, the values an Inspector would hold, the Inspector-wired events, the prefabs and the
// Resources they use. Art, clips and effects are blank named placeholders.
using Effekseer;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These names are the ones LoadScene is called with; Program loads TitleScene first.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("TitleScene", Title);
        Host.RegisterScene("Stage1-1", Stage);
        Host.RegisterScene("ClearScene", Clear);
    }

    static void Title()
    {
        // Made first because both buttons below use its SceneController as their click target.
        var controller = Obj("SceneController");
        Host.Add<SceneController>(controller, ("m_fade", FadeCanvas()));
        var canvas = Obj("Canvas", rect: true);
        canvas.AddComponent<Canvas>();
        // One select sound source is shared by both buttons; Button wires its Play and Stop to
        // their hover events.
        var se = Obj("SelectSE").AddComponent<AudioSource>();
        se.clip = Asset<AudioClip>("selectSE");
        // Positions are local to the canvas: Start sits above End, y 200 against 120.
        Button(canvas, "StartButton", 480, 200, controller.GetComponent<SceneController>(), "StartStage", se);
        Button(canvas, "EndButton", 480, 120, controller.GetComponent<SceneController>(), "EndGame", se);
        var eye = UiImage(canvas, "TitleEye", 480, 400, 53, 35);
        eye.GetComponent<Image>().sprite = Asset<Sprite>("eyeNormal");
        Host.Add<AudioSource>(eye, ("clip", Asset<AudioClip>("eyeVoice")));
        // Host.Get returns the TitleImageEye's m_spritelist object and the Set calls fill its
        // fields; NomalSprite gets the very sprite the Image starts with.
        var sprites = Host.Get(eye.AddComponent<TitleImageEye>(), "m_spritelist");
        Host.Set(sprites, "NomalSprite", eye.GetComponent<Image>().sprite);
        Host.Set(sprites, "SpecialSprite", Asset<Sprite>("eyeSpecial"));
        UiImage(canvas, "PressLogo", 480, 300, 300, 40).AddComponent<ChangeAlpha>();
        Obj("Cursor").AddComponent<CreateCursor>();
        var bgm = Obj("BGM");
        var source = Host.Add<AudioSource>(bgm, ("clip", Asset<AudioClip>("titleBGM")));
        // BGM_Switch gets a one-source list and that same source as the one to start with.
        Host.Add<BGM_Switch>(bgm, ("m_audioSource", new[] { source }), ("m_startAudioSource", source));
    }

    /// <summary>
    /// Lays the stage out along +z from the player at the origin: tutorial area at z 10, ghost area
    /// at 25, nest spawner at x -25 z 25, boss area at 60, goal at 90.
    /// </summary>
    static void Stage()
    {
        // Ground 200 by 200, one unit thick and centred half a unit down, so its top face is y 0,
        // where the player's box stands.
        Box(Obj("Stage", tag: "Stage"), new Vector3(200, 1, 200), new Vector3(0, -0.5f, 0));
        var controller = Obj("SceneController");
        Host.Add<SceneController>(controller, ("m_fade", FadeCanvas()));
        Obj("CursorController").AddComponent<CursorController>();
        Obj("ScreenShotCapturer").AddComponent<ScreenShotCapturer>();
        Obj("EffectSystem").AddComponent<EasyEffekseerSystem>();
        // These two are registered under Resources paths rather than put in a component field.
        Host.RegisterResource("Effekseer/Clean", Asset<EffekseerEffectAsset>("CleanEffect"));
        Host.RegisterResource("Prefabs/Effect/attackSplash", Prefab("attackSplash", go => Host.Add<DeleteInTime>(go, ("m_flg", true), ("m_time", 30))));

        // プレイヤー
        var player = Obj("Player", tag: "Player");
        Host.Add<Rigidbody>(player, ("drag", 5f));
        // A 1 by 2 by 1 box centred at y 1 spans y 0 to 2.
        Box(player, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
        Host.Add<CharacterStatus>(player, ("m_maxHp", 100), ("m_hp", 100), ("m_attackPower", 10));
        player.AddComponent<HealthSystem>();
        player.AddComponent<PlayerDie>();
        player.AddComponent<PlayerKnockBack>();
        player.AddComponent<PlayerClean>();
        player.AddComponent<PlayerRotation>();
        // Flg switches a flag component off as it returns it, so this flag and every tutorial flag
        // start disabled.
        var acceleration = Flg(Host.Add<FlgSystem_Acceleration>(player, ("m_trueAcceleration", 5f)));

        // Obj takes name, parent, then local x, y, z: the needle device sits half a unit right and
        // one up, the sword device at the mirrored x -0.5.
        var needle = Obj("NeedleDevice", player, 0.5f, 1, 0);
        needle.AddComponent<Animator>();
        var shot = Host.Add<AudioSource>(needle, ("clip", Asset<AudioClip>("needleShot")));
        var full = Host.Add<AudioSource>(needle, ("clip", Asset<AudioClip>("maxEnergy")));
        var range = Prefab("NeedleRange", go =>
        {
            Host.Add<MeshRenderer>(go, ("sharedMaterial", Asset<Material>("range")));
            go.AddComponent<ChangeAlphaObject>();
        });
        // The tank below gets this very component as m_skillGauge.
        var skill = Host.Add<NeedleSpecialSkill>(needle, ("m_audioSource", shot), ("m_instanceRangeObject", range), ("m_maxEnergy", 10));
        Host.Add<SoundMaxEnergy>(needle, ("m_audioSource", full));
        var needleFlg = Flg(needle.AddComponent<FlgSystem_NeedleSkill>());
        Host.Add<EffekseerEmitter>(Obj("NeedleEffect", needle), ("effectAsset", Asset<EffekseerEffectAsset>("NeedleEffect")));
        // A 3 by 2 by 4 trigger 2 units ahead of the device, tagged NeedleDevice; its
        // CharacterStatus sets only attack power 5.
        var needleHit = Obj("NeedleHitBox", needle, 0, 0, 2, "NeedleDevice");
        Box(needleHit, new Vector3(3, 2, 4), Vector3.zero, true);
        Host.Add<CharacterStatus>(needleHit, ("m_attackPower", 5));
        needleHit.AddComponent<SpecialSkillModifyHealth>();

        var detector = Obj("LockOnDetector", player);
        // Trigger sphere of radius 12 around the player for LockOnTargetDetector.
        Host.Add<SphereCollider>(detector, ("isTrigger", true), ("radius", 12f));
        detector.AddComponent<LockOnTargetDetector>();

        var sword = Obj("FlightDevice", player, -0.5f, 1, 0);
        sword.AddComponent<Animator>();
        sword.AddComponent<AudioSource>();
        Host.Add<NewFlightDevice>(sword, ("m_audioClip", new[] { Asset<AudioClip>("slash0"), Asset<AudioClip>("slash1"), Asset<AudioClip>("slash2") }));
        // Two sword hit boxes at x -0.7 and 0.7, one unit ahead, tagged FlightDevice, with attack
        // power 10 and popCapsuleSplash set to Virus, the tag the virus hit boxes carry.
        foreach (var (side, x) in new[] { ("HitBoxLeft", -0.7f), ("HitBoxRight", 0.7f) })
        {
            var hitBox = Obj(side, sword, x, 0, 1, "FlightDevice");
            Box(hitBox, new Vector3(1, 1, 2), Vector3.zero, true);
            Host.Add<CharacterStatus>(hitBox, ("m_attackPower", 10));
            hitBox.AddComponent<ModifyHealth>();
            Host.Add<popCapsuleSplash>(hitBox, ("m_tag", "Virus"));
        }

        var tank = Obj("EnergyTank", player, 0, 1, -0.5f);
        tank.AddComponent<MeshRenderer>();
        Host.Add<SetRandomMaterials>(tank, ("m_materials", new[] { Asset<Material>("tankBlue"), Asset<Material>("tankGreen") }));
        tank.AddComponent<LuminousTank>();
        Host.Add<NeedleEnergyTank>(tank, ("m_skillGauge", skill));

        // カメラ
        var axis = Obj("CameraAxis", null, 0, 3, 0);
        Host.Add<CameraMove>(axis, ("m_instanceCeticleObject", Prefab("Reticle", go => go.transform.localPosition = new Vector3(0, 3, 0))));
        Host.Add<CameraShake>(axis, ("m_duration", 0.3f), ("m_magnitude", 0.2f));
        // A child of CameraAxis at local (0, 0, -8), so with the axis at (0, 3, 0) and unrotated
        // it starts at world (0, 3, -8). MainCamera is the tag Camera.main looks up, which
        // PlayerRotation relies on.
        var tps = Obj("Main Camera", axis, 0, 0, -8, "MainCamera").AddComponent<Camera>();
        var debug = Obj("DebugCamera", null, 0, 5, -10);
        var debugCamera = debug.AddComponent<Camera>();
        debug.AddComponent<DebugCameraMove>();
        var miniMap = Obj("MiniMapCamera", null, 0, 30, 0);
        miniMap.AddComponent<Camera>();
        miniMap.AddComponent<MiniMapCamera>();

        // UI
        var canvas = Obj("Canvas", rect: true);
        Host.Add<Canvas>(canvas, ("worldCamera", tps));
        // CameraManager gets both cameras and the canvas; the CameraButton below calls its
        // PushButton with no sound.
        var cameraManager = Host.Add<CameraManager>(Obj("CameraManager"), ("m_tpsCamera", tps), ("m_debugCamera", debugCamera), ("m_canvas", canvas));
        UiImage(canvas, "DamagedTex").AddComponent<DamegedEffect>();
        UiImage(canvas, "PinchFace").AddComponent<NeonFace>();
        var green = UiImage(canvas, "HpGauge");
        Host.Add<PlayerGauge>(green, ("m_greenGauge", green.GetComponent<Image>()));
        var red = UiImage(canvas, "HpRedGauge");
        Host.Add<HpRedBer>(red, ("m_redGauge", red.GetComponent<Image>()));
        var syringe = UiImage(canvas, "SyringeBer");
        Host.Add<SyringeBer>(syringe, ("m_syringeGauge", syringe.GetComponent<Image>()));
        UiImage(canvas, "SyringeEffect").AddComponent<SyringeEffect>();
        UiImage(canvas, "NeedleImage").AddComponent<DisplayImage>();
        UiImage(canvas, "BadEnd").AddComponent<PopImage>();
        Button(canvas, "CameraButton", 900, 500, cameraManager, "PushButton", null);
        // DisplayText gets its messages only at the end of this method, once every flag they refer
        // to exists.
        var textBox = Obj("TextBox", canvas, 480, 80, rect: true);
        textBox.AddComponent<TextWindowScaling>();
        var text = Obj("Text", textBox, rect: true);
        text.AddComponent<Text>();
        var display = text.AddComponent<DisplayText>();
        UiImage(textBox, "ClickIcon");

        // 敵
        Obj("EnemyManager").AddComponent<EnemyAliveNum>();
        // Clean effects follow the object tagged Player at m_moveSpeed 0.3.
        var cleanEffect = Prefab("CleanEffect", go => Host.Add<FollowMove>(go, ("m_moveSpeed", 0.3f), ("m_targetTag", "Player")));
        // One virus prefab is shared by area ghosts, nest ghosts and the Rex.
        var virus = Virus(cleanEffect);
        var ghostArea = Obj("GhostArea", null, 0, 0, 25);
        Box(ghostArea, new Vector3(12, 4, 12), new Vector3(0, 2, 0), true);
        // A 12 by 4 by 12 trigger at z 25 popping 2 ghosts; the ghost is built in the scene by
        // Ghost and then handed to Host.Prefab.
        Host.Add<EnemyPopInArea>(ghostArea, ("m_popObject", Host.Prefab(Ghost(null, virus))), ("m_popNum", 2));
        // m_tagName Ghost matches the tag Ghost() gives every ghost.
        var enemyNum = Flg(Host.Add<FlgSystem_EnemyNum>(ghostArea, ("m_tagName", "Ghost")));
        // A nest is a trigger box with one ghost as its child; GhostPop at (-25, 0, 25) pops it
        // with m_popWait 1200.
        var nest = Prefab("GhostNest", go =>
        {
            Box(go, new Vector3(8, 4, 8), new Vector3(0, 2, 0), true);
            Ghost(go, virus);
        });
        Host.Add<GhostPop>(Obj("GhostPop", null, -25, 0, 25), ("m_popObject", nest), ("m_popWait", 1200f));

        var bgm = Obj("BGM");
        var stageBgm = Host.Add<AudioSource>(bgm, ("clip", Asset<AudioClip>("stageBGM")));
        var bossBgm = Host.Add<AudioSource>(bgm, ("clip", Asset<AudioClip>("bossBGM")));
        // Stage BGM is index 0 and boss BGM index 1, the index BGM_GameScene's m_bossFightNum
        // holds by default.
        Host.Add<BGM_GameScene>(bgm, ("m_audioSource", new[] { stageBgm, bossBgm }), ("m_startAudioSource", stageBgm));
        var bossArea = Obj("BossArea", null, 0, 0, 60);
        Box(bossArea, new Vector3(24, 6, 24), new Vector3(0, 3, 0), true);
        // A 24 by 6 by 24 trigger at z 60 popping one Rex; ChangeBGM_BossFight gets the BGM
        // object.
        Host.Add<EnemyPopInArea>(bossArea, ("m_popObject", Rex(virus)), ("m_popNum", 1));
        Host.Add<ChangeBGM_BossFight>(bossArea, ("m_BGM", bgm));

        var goal = Obj("Goal", null, 0, 0, 90);
        Box(goal, new Vector3(6, 4, 6), new Vector3(0, 2, 0), true);
        // Entering the goal trigger calls SceneController.StartClear through onTriggerEvent, with
        // m_once set.
        Wire(Host.Add<CollisionDetector>(goal, ("m_once", true)), controller.GetComponent<SceneController>(), "StartClear");

        // チュートリアル
        var tutorial = Obj("Tutorial");
        // Each m_flgList set below names the next flag in a chain: key, mouse button, area, then
        // the player's acceleration flag.
        var pushKey = Flg(tutorial.AddComponent<FlgSystem_PushKey>());
        var mouse = Flg(Host.Add<FlgSystem_PushMouseButtonDown>(tutorial, ("m_type", 1)));
        var area = Obj("TutorialArea", null, 0, 0, 10);
        Box(area, new Vector3(6, 4, 6), new Vector3(0, 2, 0));
        var areaFlg = Flg(area.AddComponent<FlgSystem_BoxCollider>());
        var dummy = Obj("TrainingDummy", null, 4, 0, 4);
        Box(dummy, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
        // Training dummy with 30 HP and no attack power set.
        Host.Add<CharacterStatus>(dummy, ("m_maxHp", 30), ("m_hp", 30));
        dummy.AddComponent<HealthSystem>();
        var hitPoint = Flg(dummy.AddComponent<FlgSystem_HitPoint>());
        Host.Set(pushKey, "m_flgList", new FlgSystem[] { mouse });
        Host.Set(mouse, "m_flgList", new FlgSystem[] { areaFlg });
        Host.Set(areaFlg, "m_flgList", new FlgSystem[] { acceleration });
        // Messages run in this order; each pairs text with its flag, null for the first and last,
        // plus its CloseMessageDisplay setting.
        Host.Set(display, "m_messageList", new[]
        {
            Message("ウイルスだらけの世界へようこそ！ クリックで次へ", null, false),
            Message("スペースキーを押してみよう", pushKey, true),
            Message("右クリックを押している間、触れたウイルスを掃除できる", mouse, true),
            Message("前のエリアに入ってみよう", areaFlg, true),
            Message("左クリックの剣で練習用の的を倒そう", hitPoint, true),
            Message("エリアのゴーストを全部倒そう", enemyNum, true),
            Message("エネルギーが溜まったらQで構えて左クリックで針を撃とう", needleFlg, true),
            Message("ボスを倒してゴールを目指せ！", null, false),
        });
    }

    static void Clear()
    {
        var controller = Obj("SceneController");
        Host.Add<SceneController>(controller, ("m_fade", FadeCanvas()));
        controller.AddComponent<GoTitleScene>();
        var canvas = Obj("Canvas", rect: true);
        canvas.AddComponent<Canvas>();
        UiImage(canvas, "ClearImage").AddComponent<CreateImage>();
        Obj("Cursor").AddComponent<CreateCursor>();
    }

    /// <summary>
    /// Each call makes a new fade prefab tagged Fade, so every scene's SceneController gets its
    /// own. The mask starts at (480, 270) with size 0 by 0; FadeManager gets its transform and
    /// FadeTextureChange.
    /// </summary>
    static GameObject FadeCanvas() => Prefab("FadeCanvas", fade =>
    {
        fade.tag = "Fade";
        var mask = UiImage(fade, "Mask", 480, 270, 0, 0);
        var change = Host.Add<FadeTextureChange>(mask, ("m_normal", Asset<Sprite>("loadingNormal")), ("m_rare", Asset<Sprite>("loadingRare")));
        Host.Add<FadeManager>(fade, ("m_childRectTrans", mask.transform), ("m_change", change));
    });

    /// <summary>
    /// Builds a ghost under parent, or unparented when parent is null, tagged Ghost. GhostKnockBack
    /// is not added in this method, so it must already exist through a RequireComponent of a
    /// component added above when Wire looks it up.
    /// </summary>
    static GameObject Ghost(GameObject parent, GameObject virus)
    {
        var ghost = Obj("Ghost", parent, 0, 0, 0, "Ghost");
        ghost.AddComponent<Animator>();
        Host.Add<AudioSource>(ghost, ("clip", Asset<AudioClip>("ghostHit")));
        Host.Add<Rigidbody>(ghost, ("drag", 1f));
        Box(ghost, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
        Host.Add<CharacterStatus>(ghost, ("m_maxHp", 30), ("m_hp", 30), ("m_attackPower", 10));
        ghost.AddComponent<HealthSystem>();
        ghost.AddComponent<ModifyHealth>();
        ghost.AddComponent<EnemyModifyHealth>();
        // Each ghost pops the shared virus prefab with m_popWait 300.
        Host.Add<VirusPop>(ghost, ("m_popObject", virus), ("m_popWait", 300f), ("m_virusArriveSoundEffect", Asset<AudioClip>("virusArrive")));
        ghost.AddComponent<GhostState>();
        Wire(ghost.AddComponent<CollisionDetector>(), ghost.GetComponent<GhostKnockBack>(), "Hit");
        // Body is a separate trigger sphere of radius 0.6 at y 1 beside the solid box.
        Host.Add<SphereCollider>(Obj("Body", ghost, 0, 1, 0), ("isTrigger", true), ("radius", 0.6f));
        return ghost;
    }

    static GameObject Virus(GameObject cleanEffect) => Prefab("Virus", virus =>
    {
        Host.Add<ReduceVirus>(virus, ("m_deleteStartTime", 1800), ("m_deleteHPSpeed", 0.002f));
        Host.Add<VirusCleanEffectPop>(virus, ("m_popObject", cleanEffect));
        // The child HitBox carries the Virus tag, the trigger, the health and the damage sound;
        // the root keeps ReduceVirus and the clean-effect pop.
        var hitBox = Obj("HitBox", virus, 0, 0, 0, "Virus");
        Host.Add<SphereCollider>(hitBox, ("isTrigger", true), ("radius", 0.3f));
        Host.Add<CharacterStatus>(hitBox, ("m_maxHp", 100), ("m_hp", 100), ("m_attackPower", 5));
        hitBox.AddComponent<VirusHealthSystem>();
        var sound = Host.Add<AudioSource>(hitBox, ("clip", Asset<AudioClip>("virusDamage")));
        Host.Add<VirusModifyHealth>(hitBox, ("m_maxWaitTime", 60), ("m_audioSource", sound));
    });

    static GameObject Rex(GameObject virus)
    {
        // The Rex's projectile: RexVirusAttackState instantiates it and sets its Rigidbody
        // velocity, so the Rigidbody here is needed.
        var rexVirus = Prefab("RexVirus", go =>
        {
            go.AddComponent<Rigidbody>();
            Host.Add<SphereCollider>(go, ("isTrigger", true));
            go.AddComponent<AudioSource>();
            Host.Add<CharacterStatus>(go, ("m_attackPower", 10));
            go.AddComponent<ModifyHealth>();
            Host.Add<RexVirus>(go, ("m_virusEffectObject", virus), ("m_aliveframe", 300f), ("m_virusArriveSoundEffect", Asset<AudioClip>("virusArrive")), ("m_HitBoxStartTime", 20f));
        });
        return Prefab("Rex", rex =>
        {
            rex.tag = "Rex";
            var controller = Asset<RuntimeAnimatorController>("Rex");
            // RexVirusAttackState multiplies normalized time by the current clip length to get
            // seconds: with VirusAttack at 1.5 s and a 0.5 s shot time, the virus leaves a third
            // of the way in.
            controller.animationClips = new[] { Clip("TailAttack", 2f), Clip("VirusAttack", 1.5f) };
            Host.Add<Animator>(rex, ("runtimeAnimatorController", controller));
            rex.AddComponent<AudioSource>();
            // Solid 3 by 4 by 5 body centred at y 2; the Body child repeats it as a trigger.
            Box(rex, new Vector3(3, 4, 5), new Vector3(0, 2, 0));
            Host.Add<CharacterStatus>(rex, ("m_maxHp", 300), ("m_hp", 300), ("m_attackPower", 20));
            rex.AddComponent<HealthSystem>();
            Host.Add<RexState>(rex, ("m_virusAttackSoundEffect", Asset<AudioClip>("rexVirusAttack")));
            // The three Rex state components are not added here, so these Set calls depend on them
            // already existing through RequireComponent of a component added above.
            Host.Set(rex.GetComponent<RexTailAttackState>(), "m_TaileAttackSoundEffect", Asset<AudioClip>("rexTail"));
            Host.Set(rex.GetComponent<RexTailAttackState>(), "m_animeTime", 30f);
            Host.Set(rex.GetComponent<RexKnockBackState>(), "m_ChangeLen", 4f);
            Host.Set(rex.GetComponent<RexVirusAttackState>(), "m_virusObject", rexVirus);
            // Collisions on the Rex root go to RexKnockBackState.Hit; the tail trigger 4 units
            // behind goes to RexTailAttackState.HitArea.
            Wire(rex.AddComponent<CollisionDetector>(), rex.GetComponent<RexKnockBackState>(), "Hit");
            Box(Obj("Body", rex, 0, 2, 0), new Vector3(3, 4, 5), Vector3.zero, true);
            var tail = Obj("Tail", rex, 0, 1, -4);
            Box(tail, new Vector3(2, 2, 4), Vector3.zero, true);
            Wire(tail.AddComponent<CollisionDetector>(), rex.GetComponent<RexTailAttackState>(), "HitArea");
        });
    }

    /// <summary>
    /// rect gives a RectTransform for UI. Parenting keeps local values and x, y, z are then set as
    /// local position, so they are offsets from the parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool rect = false)
    {
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The object goes to Host.Prefab before build runs, so everything build adds lands on the
    /// returned object.
    /// </summary>
    static GameObject Prefab(string name, System.Action<GameObject> build)
    {
        var go = Host.Prefab(Obj(name));
        build(go);
        return go;
    }

    /// <summary>
    /// Blank named placeholder assets; T needs a parameterless constructor.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new() => Host.Asset<T>(name);

    static AnimationClip Clip(string name, float length)
    {
        var clip = Asset<AnimationClip>(name);
        clip.length = length;
        return clip;
    }

    /// <summary>
    /// UI images default to 100 by 100 at the parent's origin.
    /// </summary>
    static GameObject UiImage(GameObject canvas, string name, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        var go = Obj(name, canvas, x, y, 0, rect: true);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        go.AddComponent<Image>();
        return go;
    }

    static void Box(GameObject go, Vector3 size, Vector3 center, bool trigger = false) =>
        Host.Add<BoxCollider>(go, ("size", size), ("center", center), ("isTrigger", trigger));

    static T Flg<T>(T flg) where T : FlgSystem
    {
        flg.enabled = false;
        return flg;
    }

    /// <summary>
    /// Adds a persistent listener to a UnityEvent field fetched by name: onTriggerEvent, the
    /// CollisionDetector field, by default, or the named SelectTextBox event.
    /// </summary>
    static void Wire(Component owner, Object target, string method, string field = null) =>
        ((UnityEventBase)Host.Get(owner, field ?? "onTriggerEvent")).AddPersistentListener(target, method);

    // A SelectTextBox button: sprites swap on hover, the select sound plays on entering.
    static void Button(GameObject canvas, string name, float x, float y, Object target, string method, AudioSource se)
    {
        var button = UiImage(canvas, name, x, y, 200, 50);
        var box = button.AddComponent<SelectTextBox>();
        var sprites = Host.Get(box, "m_setImageList");
        button.GetComponent<Image>().sprite = Asset<Sprite>(name + "Normal");
        Host.Set(sprites, "m_normalImage", button.GetComponent<Image>().sprite);
        Host.Set(sprites, "m_selectImage", Asset<Sprite>(name + "Select"));
        Wire(box, target, method, "m_clickEvent");
        if (se != null)
        {
            Wire(box, se, "Play", "m_selectEvent");
            Wire(box, se, "Stop", "m_exitEvent");
        }
    }

    /// <summary>
    /// condition null means no flag is tied to the message.
    /// </summary>
    static DisplayText.Message Message(string content, FlgSystem condition, bool close) =>
        new DisplayText.Message { Content = content, IsNextMessage = condition, CloseMessageDisplay = close };
}
