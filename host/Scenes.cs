// Builds each scene's objects as the scene would hold them: every script that runs there, on
// objects with the names that the scripts check, and every public field set as an inspector would.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Engine.Load calls this with printing held off, so the SetActive and Play lines from building
    /// are not shown. Every name gets the music first, Credits included, and an unknown name gets
    /// only the music object and a line.
    /// </summary>
    public static void Build(string scene)
    {
        // Each load adds a new MusicSingleton object. One kept by DontDestroyOnLoad from an
        // earlier load stays beside it, since Load removes only unkept objects.
        Music();
        switch (scene)
        {
            case "menu":
                Obj("Button1").AddComponent<ButtonClick1>();
                Obj("Button2").AddComponent<ButtonClick2>();
                Obj("Button3").AddComponent<ButtonClick3>();
                break;
            case "beginning_part_1":
                BeginningPart1();
                break;
            case "beginning_part_2":
                BeginningPart2();
                break;
            case "cinema":
                Cinema();
                break;
            case "end":
                End();
                break;
            case "Credits":
                // Credits builds nothing but the music and prints the count GameController gives;
                // the 3 is fixed text.
                System.Console.WriteLine($"Credits: {GameController.Instance().getEnds()} of 3 endings reached");
                break;
            default:
                System.Console.WriteLine($"no scene {scene}");
                break;
        }
    }

    /// <summary>
    /// An object made inactive is still in Engine.objects, but its scripts get no Awake or Start
    /// until it is shown, and GameObject.Find skips it.
    /// </summary>
    private static GameObject Obj(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    private static AudioClip Clip(string name, float length)
    {
        return new AudioClip(name, length);
    }

    private static void Music()
    {
        GameObject go = Obj("MusicSingleton");
        go.AddComponent<AudioSource>().loop = true;
        MusicSingleton music = go.AddComponent<MusicSingleton>();
        // The eight public fields music1 to music8 are set by name through reflection, each with a
        // 120 s clip.
        for (int i = 1; i <= 8; i++)
            typeof(MusicSingleton).GetField("music" + i).SetValue(music, Clip("music" + i, 120));
    }

    /// <summary>
    /// Three scenes share this door, and each adds its own door script beside the Animator and
    /// AudioSource.
    /// </summary>
    private static GameObject Door()
    {
        GameObject door = Obj("Door");
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        return door;
    }

    /// <summary>
    /// Each player has an enabled CharacterController, so CharacterMotor can move it, and a
    /// MouseLook1 set to the MouseX axis; y is the starting height.
    /// </summary>
    private static GameObject Player(float y)
    {
        GameObject player = Obj("First Person Controller");
        player.transform.position = new Vector3(0, y, 0);
        player.AddComponent<CharacterController>();
        player.AddComponent<CharacterMotor>();
        player.AddComponent<FPSInputController>();
        player.AddComponent<MouseLook1>().axes = MouseLook1.RotationAxes.MouseX;
        return player;
    }

    private static void BeginningPart1()
    {
        GameObject dialog = Obj("Mother Dialog");
        DialogScript lines = dialog.AddComponent<DialogScript>();
        lines.dialogText = dialog.AddComponent<GUIText>();
        lines.mother = Obj("Mother", false);
        lines.mother1 = Obj("Mother1", false);
        lines.mother2 = Obj("Mother2", false);
        lines.mother3 = Obj("Mother3", false);
        DoorLogicScript door = Door().AddComponent<DoorLogicScript>();
        door.foesteps = Clip("footsteps", 3);
        door.openDoor = Clip("door opening", 1);
        door.closeDoor = Clip("door closing", 1);
        // The door and the dialog hold the very same mother objects, so either one can show or
        // hide them for the other.
        door.obj = lines.mother;
        door.obj1 = lines.mother3;
        Player(1);
    }

    private static void BeginningPart2()
    {
        Material lamp = new Material("lamp");
        Obj("Lamp").AddComponent<Renderer>().material = lamp;
        GameObject player = Player(1);
        // The player's AudioSource starts silent, at volume 0.
        player.AddComponent<AudioSource>().volume = 0;
        PlayerScript heart = player.AddComponent<PlayerScript>();
        heart.heart = Clip("heartbeat", 1);
        heart.endScene = Clip("end of scene", 2);
        // The father and his dialogue stay hidden until the door shows them.
        GameObject father = Obj("Father", false);
        FatherDialogScript lines = father.AddComponent<FatherDialogScript>();
        lines.dialogText = father.AddComponent<GUIText>();
        lines.father = Obj("Father Pose");
        // Father Pose is active itself, but as a child of the hidden Father it is inactive in
        // hierarchy until Father is shown.
        lines.father.transform.parent = father.transform;
        lines.father.transform.position = new Vector3(0, 1, 6);
        lines.father1 = Obj("Father Beside", false);
        lines.player = player;
        DarkRoomDoorLogic door = Door().AddComponent<DarkRoomDoorLogic>();
        door.foesteps = Clip("footsteps", 3);
        door.openDoor = Clip("door opening", 1);
        door.closeDoor = Clip("door closing", 1);
        door.obj = father;
        // The lamp Material is one object shared by the Lamp renderer and the door, so any change
        // the door makes to its color or offset shows on Lamp under show Lamp.
        door.currentMaterial = lamp;
    }

    private static void Cinema()
    {
        GameObject first = Obj("Boyfriend Dialog");
        BeginingCinemaDialog boyfriend = first.AddComponent<BeginingCinemaDialog>();
        boyfriend.dialogText = first.AddComponent<GUIText>();
        boyfriend.boyfriend1 = Obj("Boyfriend1");
        // Only Boyfriend1 starts visible; the later poses and the spot light wait hidden.
        boyfriend.boyfriend2 = Obj("Boyfriend2", false);
        boyfriend.boyfriend3 = Obj("Boyfriend3", false);
        boyfriend.boyfriend4 = Obj("Boyfriend4", false);
        boyfriend.spotLight = Obj("Spot Light", false);
        boyfriend.spotLight.AddComponent<Light>();

        GameObject player = Player(1);
        GameObject head = Obj("Main Camera");
        // The camera is a child of the player, so it is active only while the player is.
        head.transform.parent = player.transform;
        CinemaPlayerControl seat = player.AddComponent<CinemaPlayerControl>();
        seat.mouseLock = head.AddComponent<MouseLook1>();
        // The head's MouseLook1 takes MouseY while the body's takes MouseX; the seat holds both,
        // plus the player's FPSInputController.
        seat.mouseLock.axes = MouseLook1.RotationAxes.MouseY;
        seat.mouseLockControl = player.GetComponent<MouseLook1>();
        seat.obj = player.GetComponent<FPSInputController>();
        seat.spotLight = boyfriend.spotLight;
        seat.mainScreen = Obj("Screen").AddComponent<Light>();
        // The screen light starts dark at intensity 0, and the same Light is handed to the reveal
        // below.
        seat.mainScreen.intensity = 0;
        seat.lights = new List<Light> { Obj("Hall Light 1").AddComponent<Light>(), Obj("Hall Light 2").AddComponent<Light>() };
        seat.people = Obj("People").AddComponent<AudioSource>();
        seat.people.clip = Clip("audience", 30);
        seat.people.loop = true;
        // The audience loop plays from the start of the scene, while the projector source is built
        // disabled.
        seat.people.Play();
        seat.cameraSound = Obj("Projector").AddComponent<AudioSource>();
        seat.cameraSound.clip = Clip("projector", 30);
        seat.cameraSound.enabled = false;
        // This object's only component is a Collider, so touch can use it against another object.
        Obj("GameObject").AddComponent<Collider>();

        GameObject second = Obj("Father Dialog");
        EndCinemaDialog reveal = second.AddComponent<EndCinemaDialog>();
        reveal.dialogText = second.AddComponent<GUIText>();
        // The reveal's boyfriend is the same object as the first dialog's boyfriend4.
        reveal.boyfriend = boyfriend.boyfriend4;
        reveal.father = Obj("Father", false);
        reveal.father.AddComponent<Renderer>();
        // The appearance script sits on the hidden Father beside a Renderer, with a noise material
        // and the father's own material.
        AppearanceAnimationScript appearance = reveal.father.AddComponent<AppearanceAnimationScript>();
        appearance.material = new Material("noise");
        appearance.mainMaterial = new Material("father");
        reveal.bear = Obj("Bear", false);
        reveal.spotLight = Obj("Father Spot Light", false);
        reveal.spotLight.AddComponent<Light>();
        reveal.spotLight.AddComponent<AudioSource>().clip = Clip("sting", 2);
        reveal.psi = Obj("PsiWaves", false);
        // PsiWaves gets the SphereCollider on its own object, which has a radius of 0.5 by
        // default.
        reveal.psi.AddComponent<PsiWaves>().myCollider = reveal.psi.AddComponent<SphereCollider>();
        reveal.dir = Obj("Directional Light").AddComponent<Light>();
        reveal.screen = seat.mainScreen;
        for (int i = 1; i <= 2; i++)
        {
            GameObject chair = Obj("Chair" + i);
            // The chairs stand at x 2 and x 4, both at z 4, and each has a Collider so that touch
            // can reach it.
            chair.transform.position = new Vector3(2 * i, 0, 4);
            chair.AddComponent<Collider>();
            chair.AddComponent<ChairScript>();
        }
    }

    private static void End()
    {
        GameObject dead = Obj("Father Dead", false);
        DoorLogicEndScene door = Door().AddComponent<DoorLogicEndScene>();
        door.open = Clip("door opening", 1);
        door.close = Clip("door closing", 1);
        // One hidden Father Dead object is shared by the door, by the death script as f2 and by
        // the blood script.
        door.fatherDead = dead;

        GameObject father = Obj("Father");
        father.AddComponent<Collider>();
        FatherDeadScript death = father.AddComponent<FatherDeadScript>();
        death.f1 = Obj("Father Alive");
        death.k1 = Obj("k1");
        death.f2 = dead;
        death.f3 = Obj("f3", false);
        death.f3.AddComponent<EndFatherDialog>().dialogText = death.f3.AddComponent<GUIText>();
        death.particle = Obj("Particle", false);
        death.particle1 = Obj("Particle1", false);
        death.blood = Obj("Blood", false);
        // Both Animation components in this scene are built disabled.
        death.blood.AddComponent<Animation>().enabled = false;
        death.blood.AddComponent<BloodScript>().f2 = dead;

        GameObject hand = Obj("Hand");
        hand.AddComponent<Collider>();
        hand.AddComponent<Animation>().enabled = false;
        hand.AddComponent<AudioSource>();
        // The hand is active from the start, with an AudioSource and a 0.5 s swing clip.
        hand.AddComponent<BlowScript>().swing = Clip("swing", 0.5f);

        GameObject ghost = Obj("Father End1", false);
        FatherDialogEnd1 ghostLines = ghost.AddComponent<FatherDialogEnd1>();
        // Resources.Load adds .json to this path and looks under Assets/Resources beside the
        // program.
        ghostLines.DIALOG_FILENAME = "json/dialogs_ending1";
        ghostLines.dialogText = ghost.AddComponent<GUIText>();
        GameObject end1 = Obj("End1");
        end1.AddComponent<Collider>();
        end1.AddComponent<End1>().father = ghost;
        GameObject full = Obj("End1Full");
        full.AddComponent<Collider>();
        full.AddComponent<End1Full>();
        // end3 has only a Collider and no script.
        Obj("end3").AddComponent<Collider>();

        GameObject old = Obj("Old Father");
        old.AddComponent<OldFatherDialog>().dialogText = old.AddComponent<GUIText>();

        // This player starts 4 units up.
        GameObject player = Player(4);
        player.AddComponent<AudioSource>();
        GameObject camera1 = Obj("camera1");
        GameObject camera2 = Obj("camera2");
        // Both cameras carry the tag cam, so FindGameObjectsWithTag finds both while they are
        // active; camera2's object is active, but its Camera is disabled.
        camera1.tag = camera2.tag = "cam";
        camera1.AddComponent<Camera>();
        camera2.AddComponent<Camera>().enabled = false;
        PlayerControll control = player.AddComponent<PlayerControll>();
        control.currentMe = Obj("Body", false);
        control.cam = camera1;
        control.hand = hand;
        // The controller gets the same FPSInputController and MouseLook1 that Player added.
        control.sc = player.GetComponent<FPSInputController>();
        control.sc1 = player.GetComponent<MouseLook1>();
        control.clip = Clip("rising", 2);
    }
}
