using UnityEngine.InputSystem;

// In Unity this class is generated from the game's input actions asset; this hand-written one holds
// only what the scenes use: the TitleScene map's StartTransition action, bound to the space key.
public class TitleSceneInputControl
{
    public readonly TitleSceneActions TitleScene = new TitleSceneActions();

    public void Enable()
    {
        TitleScene.StartTransition.Enable();
    }

    public void Disable()
    {
        TitleScene.StartTransition.Disable();
    }

    public void Dispose()
    {
        TitleScene.StartTransition.Dispose();
    }

    public class TitleSceneActions
    {
        public readonly InputAction StartTransition = new InputAction("StartTransition", binding: "<Keyboard>/space");
    }
}
