/*
 * Captures a handwritten signature drawn with the mouse inside rawImage and hands it to the dialog
 * that opened this one. While the button is held, each pointer position enters a four-point
 * buffer, which becomes a jittered cubic Bezier of brush stamps drawn with GL into texRender. The
 * gap between points sets the stamp size, so faster strokes come out thinner. After each input
 * frame, DrawImage copies a region of texRender into screenShot and shows it in rawImage. Init
 * must run before any drawing, because it loads the brush material and creates texRender and
 * screenShot.
 */
using UnityEngine;
using UnityEngine.UI;
public class QianMingDialog : UIDialogBase
{
    float brushScale = 0.5f;//画笔大小  
    public Color brushColor = Color.black;//画笔颜色  
    private RenderTexture texRender;
    public Material mat;
    public Texture brushTypeTexture;//画笔材质  

    private Camera mainCamera;
    public RawImage rawImage;
    float lastDistance;
    /// <summary>  
    /// 二阶贝塞尔曲线   
    /// </summary>  
    Vector3[] PositionArray = new Vector3[3];
    /// <summary>  
    /// 三阶贝塞尔曲线  
    /// </summary>  
    Vector3[] PositionArray1 = new Vector3[4];
    /// <summary>
    /// Holds the gap to the previous point for each buffered position; these gaps act as speeds
    /// that size the stamps along a curve.
    /// </summary>
    float[] speedArray = new float[4];
    public int num = 50;
    /// <summary>
    /// These are the fill counts for PositionArray, PositionArray1 and speedArray, and OnMouseUp
    /// resets all three to begin a new stroke.
    /// </summary>
    int positionCount = 0;
    int positionCount1 = 0;
    int speedCount = 0;

    /// <summary>
    /// Vector3.zero here means the current stroke has no previous point yet.
    /// </summary>
    Vector3 startPosition = Vector3.zero;
    Vector3 endPosition = Vector3.zero;
    public override void Init()
    {
        base.Init();
        mat = Resources.Load<Material>("QianMing/qianmingMat");
        brushTypeTexture = Resources.Load<Texture>("QianMing/brushTypeTexture");

        // The texture matches the screen size because DrawBrush divides pixel coordinates by
        // Screen.width and Screen.height.
        texRender = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
        imageRect = rawImage.GetComponent<RectTransform>().rect;
        imageRect.x = 0;
        imageRect.y = 0;
        // imageRect's origin is set to zero so only its size is used, both for screenShot and for
        // the region DrawImage reads.
        screenShot = new Texture2D((int)imageRect.width, (int)imageRect.height, TextureFormat.RGB24, false);
    }

    public Button btnQueRen;
    public Button btnQuXiao;
    public Button btnClear;
    public override void OnClick(Button btn)
    {
        base.OnClick(btn);
        if (btn.Equals(btnQueRen))
        {
            if (objBiaoDanDialog!=null)
            {
                SignDialog sigDialog = objBiaoDanDialog.GetComponent<SignDialog>();
                if (sigDialog!=null)
                {
                    // Assigns the texture reference currently shown in rawImage to the form's
                    // signature image.
                    sigDialog.imgQianMing.texture = rawImage.texture;
                }
            }
            OnBackPressed();
        }
        else if (btn.Equals(btnQuXiao))
        {
            OnBackPressed();
        }
        else if (btn.Equals(btnClear))
        {
            Clear(texRender);
        }
        
    }

    public GameObject objBiaoDanDialog;
    public override void OnSceneActivated(params object[] sceneData)
    {
        base.OnSceneActivated(sceneData);
        // Only an activation with exactly one argument records the form object and wipes the
        // canvas and the preview.
        if (sceneData.Length ==1)
        {
            objBiaoDanDialog = sceneData[0] as GameObject;
            Clear(texRender);
            rawImage.texture = null;
        }
    }
    void Update()
    {
        // While the button is held, each frame adds a point and refreshes the preview. On release,
        // the stroke buffers are reset and the preview is refreshed once more.
        if (Input.GetMouseButton(0))
        {
            OnMouseMove(new Vector3(Input.mousePosition.x , Input.mousePosition.y, 0));
            DrawImage();
        }
        if(Input.GetMouseButtonUp(0))
        {
            OnMouseUp();
            DrawImage();
        }
    }
    /// <summary>
    /// 鼠标左键抬起
    /// </summary>
    void OnMouseUp()
    {
        startPosition = Vector3.zero;
        positionCount = 0;
        positionCount1 = 0;
        speedCount = 0;
    }
    /// <summary>
    /// 按照速度设置画笔缩放
    /// </summary>
    /// <param name="distance"></param>
    /// <returns></returns>
    float SetScale(float distance)
    {
        // For example, a 40 px gap gives 0.8 - 0.2 = 0.6, which is returned as 0.12. Gaps of 150
        // px or more reach the 0.05 floor and are returned as 0.01.
        float scale = 0;
        if (distance < 100)
        {
            scale = 0.8f - 0.005f * distance;
        }
        else
        {
            scale = 0.8f - 0.005f * distance;
        }
        if (scale <= 0.05f)
        {
            scale = 0.05f;
        }
        return scale * 0.2f;
    }
    void OnMouseMove(Vector3 pos)
    {
        // Points outside rawImage are ignored, while startPosition keeps the last point that was
        // inside.
        if (RectTransformUtility.RectangleContainsScreenPoint(rawImage.gameObject.GetComponent<RectTransform>(),Input.mousePosition))
        {
            if (startPosition == Vector3.zero)
            {
                startPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            }
            endPosition = pos;
            float distance = Vector3.Distance(startPosition, endPosition);
            brushScale = SetScale(distance);
            ThreeOrderBezierCurve(pos, distance, 4.5f);
            startPosition = endPosition;
            lastDistance = distance;
            
        }
    }
    /// <summary>
    /// 清除屏幕  
    /// </summary>
    private void Clear(RenderTexture destTexture)
    {
        Graphics.SetRenderTarget(destTexture);
        GL.PushMatrix();
        GL.Clear(true, true, Color.white);
        GL.PopMatrix();
    }
    /// <summary>
    /// 画笔方式  
    /// </summary>
    /// <param name="destTexture"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="sourceTexture"></param>
    /// <param name="color"></param>
    private void DrawBrush(RenderTexture destTexture, int x, int y, Texture sourceTexture, Color color, float scale)
    {
        DrawBrush(destTexture, new Rect(x, y, sourceTexture.width, sourceTexture.height), sourceTexture, color, scale);
    }

    private void DrawBrush(RenderTexture destTexture, Rect destRect, Texture sourceTexture, Color color, float scale)
    {
        // The stamp is centred on destRect's corner. For example, a 64 px brush at scale 0.1
        // covers 6.4 px, from x - 3.2 to x + 3.2.
        float xMin = destRect.xMin - destRect.width * scale / 2;
        float xMax = destRect.xMin + destRect.width * scale / 2;
        float yMin = destRect.yMin - destRect.height * scale / 2;
        float yMax = destRect.yMin + destRect.height * scale / 2;

        Graphics.SetRenderTarget(destTexture);
        GL.PushMatrix();
        // LoadOrtho maps 0..1 onto the render target, which is why pixel coordinates are divided
        // by the screen size below.
        GL.LoadOrtho();

        mat.SetTexture("_MainTex", brushTypeTexture);
        mat.SetColor("_Color", color);
        mat.SetPass(0);

        GL.Begin(GL.QUADS);
        GL.TexCoord2(0, 0);
        GL.Vertex3(xMin / Screen.width, yMin / Screen.height, 0);
        GL.TexCoord2(1, 0);
        GL.Vertex3(xMax / Screen.width, yMin / Screen.height, 0);
        GL.TexCoord2(1, 1);
        GL.Vertex3(xMax / Screen.width, yMax / Screen.height, 0);
        GL.TexCoord2(0, 1);
        GL.Vertex3(xMin / Screen.width, yMax / Screen.height, 0);
        GL.End();

        GL.PopMatrix();
    }

    Rect imageRect;
    Texture2D screenShot;


    void DrawImage()
    {
        RenderTexture.active = texRender;
        // Reads an imageRect-sized region centred on the screen from texRender and places it at
        // screenShot's origin.
        screenShot.ReadPixels(new Rect(Screen.width*0.5f - imageRect.width/2, Screen.height*0.5f -imageRect.height/2 , imageRect.width, imageRect.height), 0, 0);
        screenShot.Apply();
        rawImage.texture = screenShot;
    }

    public void OnClickClear()
    {
        this.Clear(texRender);
    }

    #region 算法
    /// <summary>  
    /// 二阶贝塞尔曲线  
    /// </summary>  
    public void TwoOrderBezierCurve(Vector3 pos, float distance)
    {
        PositionArray[positionCount] = pos;
        positionCount++;
        if (positionCount == 3)
        {
            // The middle point is pulled halfway toward the midpoint of its neighbours. offset
            // then runs from 0 to just under 0.5, so each pass draws the first half of the curve
            // before the buffer shifts by one.
            Vector3 center = (PositionArray[0] + PositionArray[2]) / 2;
            PositionArray[1] = (PositionArray[1] - center) / 2 + center;
            for (int i = 0; i < num; i++)
            {
                float offset = 1.0f / num * i / 2;
                Vector3 position = Mathf.Pow(1f - offset, 2) * PositionArray[0] + 2f * (1f - offset) * offset * PositionArray[1] + Mathf.Pow(offset, 2) * PositionArray[2];

                float scaleStep = (distance - lastDistance) / num;
                DrawBrush(texRender, (int)position.x, (int)position.y, brushTypeTexture, brushColor, SetScale(lastDistance + scaleStep * i));

            }
            PositionArray[0] = PositionArray[1];
            PositionArray[1] = PositionArray[2];
            positionCount = 2;
        }
        else
        {
            DrawBrush(texRender, (int)endPosition.x, (int)endPosition.y, brushTypeTexture, brushColor, brushScale);
        }
    }
    /// <summary>  
    /// 算法优化,去除边界处不连续情况  
    /// </summary>  
    /// <param name="pos">当前光标位置</param>  
    /// <param name="distance">当前和上一个点之前的距离差</param>  
    /// <param name="targetPosOffset">目标位置偏移（越大则绘制效果越窄，可以自行调整）</param>  
    private void ThreeOrderBezierCurve(Vector3 pos, float distance, float targetPosOffset)
    {
        PositionArray1[positionCount1] = pos;
        positionCount1++;
        //速度，即当前和上一个点之前的距离差  
        speedArray[speedCount] = distance;
        speedCount++;
        // The first three points of a stroke each draw a single stamp at endPosition, and from the
        // fourth point on, each new point completes a curve.
        if (positionCount1 == 4)
        {
            //记录 第二、三个元素信息  
            Vector3 position1 = PositionArray1[1];
            // Points 1 and 2 are saved before being pushed outward, because the shift after
            // drawing needs their unmodified values.
            Vector3 position2 = PositionArray1[2];
            //第二个点 = 第一个点 + （第二个点-中点）*1.5  
            Vector3 center1 = (PositionArray1[0] + PositionArray1[2]) / 2;
            // Control points are pushed outward from midpoints. Point 1 moves to 1.5 times its
            // offset from the midpoint of points 0 and 2, and point 2 moves to 2.1 times its
            // offset from the midpoint of the old point 1 and point 3.
            PositionArray1[1] = (PositionArray1[1] - center1) * 1.5f + center1;
            //第三个点 = 第四个点 + （第三个点 - 中点）*2.1  
            Vector3 center = (position1 + PositionArray1[3]) / 2;
            PositionArray1[2] = (PositionArray1[2] - center) * 2.1f + center;

            // With num set to 50, the loop runs for i = 0..33, so offset covers about 0 to 0.66 of
            // the curve.
            for (int i = 0; i < num / 1.5f; i++)
            {
                //贝塞尔曲线函数，不详细说明了  
                float offset = 1.0f / num * i;
                Vector3 position = Mathf.Pow((1.0f - offset), 3) * PositionArray1[0]
                 + 3 * PositionArray1[1] * offset * Mathf.Pow((1.0f - offset), 2)
                 + 3 * PositionArray1[2] * offset * offset * (1.0f - offset)
                 + PositionArray1[3] * Mathf.Pow(offset, 3);

                //计算速度变化幅度，speedCha[3]-speedCha[0]是四个点中画笔大小的变化程度，  
                //由于绘制过程只计算2至3点之间的位置，两个不同大小画笔绘制曲线过程中速度差为speedCha[3]-speedCha[0]。  
                //如果speedCha[3]-speedCha[0]为正数，则变大。否则变小。  
                float speedCha = (speedArray[3] - speedArray[0]) / num;
                // A single random value shifts both x and y, so the jitter lies along a diagonal
                // within ±targetPosOffset.
                float randomOffset = UnityEngine.Random.Range(-targetPosOffset, targetPosOffset);
                // The stamp scale moves from the gap at point 0 toward the gap at point 3 as i
                // grows.
                DrawBrush(texRender, (int)(position.x + randomOffset), (int)(position.y + randomOffset), brushTypeTexture, brushColor, SetScale(speedArray[0] + speedCha * i));
            }
            //把2,3数值迭代到最前面来  
            PositionArray1[0] = position1;
            PositionArray1[1] = position2;
            //预留最后一个，为了和下一个点做平滑画线  
            PositionArray1[2] = PositionArray1[3];

            speedArray[0] = speedArray[1];
            speedArray[1] = speedArray[2];
            speedArray[2] = speedArray[3];

            // The counts drop to 3, so the next point fills slot 3 and, together with the three
            // shifted points, completes the next curve.
            positionCount1 = 3;
            speedCount = 3;
        }
        else
        {
            DrawBrush(texRender, (int)endPosition.x, (int)endPosition.y, brushTypeTexture, brushColor, brushScale);
        }
    }
    #endregion
}
