/*
 * Every frame, in edit mode as well, enables viewport clipping on a tk2dCamera. It limits the
 * camera to the native screen width and to a band starting above the 850-unit area reserved for
 * bottom UI. The band is sized from the screen height corrected by the inverse aspect rate and
 * centred against the native screen height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class MonsterCameraController : MonoBehaviour {

    /// <summary>UIの反映位置</summary>
    private const float UIPositionY = 850f;

    public tk2dCamera renderCamera;

    /// <summary>
    /// x and y are the region's origin, z its width and w its height, as assigned below.
    /// </summary>
    private Vector4 renderRect;

    void Update(){
        this.renderCamera.viewportClippingEnabled = true;

        float aspect = AspectHelper.CalcAspectRate(Screen.width, Screen.height);
        // Aspect比の逆数を取る。(数値が小さい程 横に持った状態に近付く)
        float reverse_aspect = 1f / aspect;
        this.renderRect.x = 0f;
        this.renderRect.z = ApplicationManager.NativeScreenWidth;

        // 出力位置はアスペクト比補正後の画面Yサイズ - 画面下に表示してあるUI分
        float heightOfSize = (Screen.height * reverse_aspect) - UIPositionY;
        
        // Half of the difference between the aspect-corrected height and the native height.
        // Example: corrected 2000 and native 1920 give diffY 40, so posY is 810 and the height is
        // 1150.
        float diffY = ((Screen.height * reverse_aspect) - ApplicationManager.NativeScreenHeight) * 0.5f;
        float posY = UIPositionY - diffY;

        this.renderRect.y = posY;

        this.renderRect.w = heightOfSize;
        this.renderCamera.viewportRegion = this.renderRect;
    }

}
