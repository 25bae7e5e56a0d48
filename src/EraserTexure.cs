/*
 * Turns a UI Image into a scratch-off layer. An Alpha8 mask texture is bound to a cloned material
 * as "_RendTex", filled opaque white, and then transparent circles are punched into it while the
 * pointer is held. Pointer down sets isMove, so Update passes the mouse position to OnMouseMove
 * each frame, and OnMouseMove maps it into the image rect and calls Draw. Before each stroke, Draw
 * checks a central 200x200 window. Once 85% of that window is clear, Draw clears the whole mask,
 * stops further scratching and dispatches a reward event carrying costCoin.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
public class EraserTexure : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public Image image;
    public Canvas canvas;
    public int brushScale = 100;
    //奖励金币数
    public int costCoin;
    Vector2 start = Vector2.zero;
    Vector2 end = Vector2.zero;

    Material eraserMaterial;
    Texture2D texRender;
    RectTransform mRectTransform;
    private int count = 0;
    private bool isMove = false;
    private bool disableScratch = false;
    void Awake()
    {
        
        // The RectTransform is cached here because every screen-to-local conversion in
        // ConvertSceneToUI and every bounds test in OnMouseMove use it.
        mRectTransform = image.GetComponent<RectTransform>();
        

    }
    void Start()
    {
        // The mask has the same size as the image's texture, and OnMouseMove offsets local points
        // by half of this size to get pixel indices.
        texRender = new Texture2D(image.mainTexture.width, image.mainTexture.height, TextureFormat.Alpha8, true);
        //实例化新的材质球，不用原来的主要是防止原来的透明度被修改
        eraserMaterial = Material.Instantiate(image.material);
        //设置Image使用的材质中的贴图为自定义的贴图
        eraserMaterial.SetTexture("_RendTex", texRender);
        //重新给Image设置材质
        image.material = eraserMaterial;
        //重置贴图的颜色为默认颜色(这里是块白色的区域,用于擦除)
        Reset();
    }

    public void OnPointerDown(PointerEventData data)
    {
        // This records the press position, and isMove makes Update draw a stroke every frame until
        // the pointer is released.
        start = ConvertSceneToUI(data.position);
        isMove = true;
    }
    public void OnPointerUp(PointerEventData data)
    {
        // isMove is cleared first so Update stops drawing, and the release point is still drawn
        // once unless the scratch is already complete.
        isMove = false;
        if (disableScratch)
            return;
        OnMouseMove(data.position);
        start = Vector2.zero;
    }
    void Update()
    {
        // After completion all input is ignored, so the reward can only be dispatched once per
        // scratch.
        if (disableScratch)
            return;
        if (isMove)
            OnMouseMove(Input.mousePosition);
    }
    Vector2 ConvertSceneToUI(Vector3 posi)
    {
        Vector2 localPoint;
        // canvas.worldCamera is the camera used to project the screen point onto the rect's plane.
        bool res = RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTransform, posi, canvas.worldCamera, out localPoint);
        if (res)
        {
            return localPoint;
        }
        // A point that cannot be projected maps to the local origin, which is the rect's pivot.
        return Vector2.zero;
    }
    void OnMouseMove(Vector2 position)
    {
        
        end = ConvertSceneToUI(position);
        // Positions outside the image rect draw nothing.
        if (mRectTransform.rect.Contains(end))
        {

            // This uses integer division, so a brushScale of 100 gives a radius of 50, and 101
            // also gives 50.
            float scale = brushScale / 2;
            //这里由于默认显示中锚点的位置是在中心点的,所以对其进行了一个偏移
            Vector2 point = new Vector2(end.x + texRender.width / 2, end.y + texRender.height / 2);
            // For example, with a 400x300 texture, local point (-200,-150) becomes pixel (0,0) and
            // local (0,0) becomes (200,150).
            Draw(point, scale);
        }

        // start only follows end while it is nonzero, and it is zero after pointer up or when the
        // press mapped to the origin.
        if (start.Equals(Vector2.zero))
            return;
        start = end;
    }
    void Reset()
    {
        // Every pixel starts opaque so the whole image is covered, and Apply uploads the pixels
        // before the first frame renders.
        Color[] colors = new Color[texRender.width * texRender.height];
        Color color = Color.white;
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = color;
        }
        texRender.SetPixels(colors);
        texRender.Apply();

    }
    void Clear()
    {

        // Every pixel's alpha is zeroed, which reveals the entire image at once.
        for (int i = 0; i < texRender.width; i++)
        {
            for (int j = 0; j < texRender.height; j++)
            {
                Color color = texRender.GetPixel(i, j);
                color.a = 0; //设置透明度,已达到擦除效果
                texRender.SetPixel(i, j, color);
            }
        }
        texRender.Apply();
        eraserMaterial.SetTexture("_RendTex", texRender);
    }
    //point:手指点击坐标 radius:笔刷直径  图片区域点的集合
    void Draw(Vector2 point, float radius)
    {
        // This is a square of side 2*radius around the point. For point (200,150) with radius 50,
        // the loops visit x 150..249 and y 100..199.
        Rect area = new Rect(point.x - radius, point.y - radius, radius * 2, radius * 2);
        // The completion check runs before drawing, so the stroke that follows reaching the
        // threshold triggers the reward instead of erasing more.
        if (DetectScratchDone())
        {
            disableScratch = true;
            Clear();
            Reg.EventDispatcher.DispatchEventWith(AppEventType.EVENT_GET_REWARD, costCoin);
            return;
        }
        //区域内遍历
        for (int i = (int)area.xMin; i < (int)area.xMax; i++)
        {
            for (int j = (int)area.yMin; j < (int)area.yMax; j++)
            {
                // Pixels outside the texture are skipped.
                if (i >= 0 && i < texRender.width && j >= 0 && j < texRender.height)
                {
                    // The circle test turns the square area into a round brush.
                    if (Vector2.Distance(point, new Vector2(i, j)) <= radius)
                    {
                        Color color = texRender.GetPixel(i, j);
                        color.a = 0; //设置透明度,已达到擦除效果
                        texRender.SetPixel(i, j, color);
                    }
                }
            }
        }
        // Apply runs once after all pixel writes, because one upload per stroke is cheaper than
        // uploading per pixel.
        texRender.Apply();
        eraserMaterial.SetTexture("_RendTex", texRender);
    }
    // 顺带做刮奖完成的检测
    private bool DetectScratchDone()
    {
        // The count is reset on each call, so it reflects only the current mask.
        count = 0;

        // The window is centred on the texture. For a 400x300 texture it covers x 100..299 and y
        // 50..249.
        for (int i = texRender.width/2 - 100; i < texRender.width / 2 + 100; i++)
        {
            for (int j = texRender.height / 2 -100; j < texRender.height / 2 + 100; j++)
            {
                if (i >= 0 && i <= texRender.width && j >= 0 && j <= texRender.height)
                {
                    Color color = texRender.GetPixel(i, j);
                    if (color.a == 0)
                        count++;
                }
            }
        }
        // The threshold is 34000 cleared pixels out of the 40000 in the window.
        return count >= 200 * 200 * 0.85f;
    }
}
