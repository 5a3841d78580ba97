/*
 * Draws in-house ads over the game with Unity's immediate-mode GUI. Start loads an ad list from
 * the local WL.wat file into the shared AdsWL, starts its refresh coroutine and prepares scaled
 * fallback and close images. Each OnGUI pass reads GameR.gameState to pick a start position, then
 * walks the ad list. Button ads (adtype 0) are laid out in a row when enabled for the current
 * screen, while full-screen ads (adtype 1) appear one at a time, limited by interval and count,
 * until the close button is pressed. Clicking an ad opens its web address or its store package.
 */
using UnityEngine;
using System;
using System.Text;


public class RALMEVELAds : MonoBehaviour
{
    /// <summary>
    /// Static, so Start fills it and every OnGUI pass reads the same list.
    /// </summary>
    public static AdsWL adsWL = new AdsWL();
    public static RALMEVELAds ralmevelAds;

    // 需要下载文件的图片
    public Texture2D gameImg;
    private Texture2D gameImgTmp; 

    // 关闭
    public Texture2D gameClose;
    private Texture2D gameCloseTmp;
    /// <summary>
    /// Layout scale relative to an 800-wide reference; positions and image sizes are multiplied by
    /// it.
    /// </summary>
    public static float xScale;
    public static float yScale;

    /// <summary>
    /// Cursor for placing button ads; OnGUI resets it from the state's position on each pass, and
    /// ShowAdsBtn advances it.
    /// </summary>
    private float startx = 20, starty = 10, space = 10;


    /// <summary>
    /// Zero means no full-screen ad has opened yet, which lets the first one appear without
    /// waiting.
    /// </summary>
    private float preShowTime; // 当前广告显示时间
    private bool bShowFullAds = false; // 是否显示当前广告
    private int showFullAdsIndex; // 当前显示的全屏广告


    /// <summary>
    /// False while a full-screen ad is open, so no other full-screen ad is chosen until it is
    /// closed.
    /// </summary>
    private bool bSwitchPage = true;
    void Start()
    {
        xScale = Screen.width / 800.0f;
        yScale = Screen.height / 480.0f;
        // The height scale is replaced by the width scale so images keep their aspect ratio; a
        // 1600x900 screen gives 2 for both instead of 2 and 1.875.
        yScale = xScale;
        ralmevelAds = this;
        FileManager fileManager = new FileManager();
        
            // A missing or unreadable list file is only logged; the refresh coroutine below still
            // starts.
            try
            {
                byte[] data = fileManager.ReadFile(fileManager.PathForFile("WL.wat"));
                adsWL.ParseAdsXml(Encoding.Default.GetString(data));

                AdsWL.gameWLManager.loadTextures();
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
 
        StartCoroutine(adsWL.getAds());

        // Resizing works on copies so the assigned assets stay unchanged; at 800 wide the fallback
        // becomes 60x60 and the close image 45x46.
        gameImgTmp = Instantiate(gameImg);
        TextureScale.Bilinear(gameImgTmp, (int)(60 * xScale), (int)(60 * yScale));

        gameCloseTmp = Instantiate(gameClose);
        TextureScale.Bilinear(gameCloseTmp, (int)(45 * xScale), (int)(46 * yScale));
    
    }

    void OnGUI()
    {
        // When this flag is raised, textures are reloaded once and the flag is cleared.
        if (AdsWL.bUpdateImageToBtn)
        {
            AdsWL.gameWLManager.loadTextures();
            AdsWL.bUpdateImageToBtn = false;
        }

        // 设置游戏界面显示位置
        switch (GameR.gameState)
        {
            case GameStateRALMEVEL.MENU: // 菜单界面
                startx = AdsWL.gameWLManager.menuShowPos.x * xScale;
                starty = AdsWL.gameWLManager.menuShowPos.y * yScale;
                break;
            case GameStateRALMEVEL.EXIT: // 退出界面
                startx = AdsWL.gameWLManager.exitShowPos.x * xScale;
                starty = AdsWL.gameWLManager.exitShowPos.y * yScale;
                break;
            case GameStateRALMEVEL.PAUSE: // 暂停界面
            case GameStateRALMEVEL.GAMEPLAY: // 游戏界面
            case GameStateRALMEVEL.GAMEOVER: // 游戏结束界面
                startx = AdsWL.gameWLManager.playShowPos.x * xScale;
                starty = AdsWL.gameWLManager.playShowPos.y * yScale;
                break;
            default: // 商店界面
                startx = AdsWL.gameWLManager.storeShowPos.x * xScale;
                starty = AdsWL.gameWLManager.storeShowPos.y * yScale;
                break;
        }
              
        space = 5 * xScale;
        for (int i = 0; i < AdsWL.gameWLManager.gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];
            if (gamewl.adtype == 0) // 按钮类型广告
            {
                switch (GameR.gameState)
                {
                    case GameStateRALMEVEL.MENU: // 菜单界面
                        if (gamewl.bMenuShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    case GameStateRALMEVEL.EXIT: // 退出界面
                        if (gamewl.bExitShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    case GameStateRALMEVEL.PAUSE: // 暂停界面
                    case GameStateRALMEVEL.GAMEPLAY: // 游戏界面
                    case GameStateRALMEVEL.GAMEOVER: // 游戏结束界面
                        if (gamewl.bPlayShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                    default: // 商店界面
                        if (gamewl.bStoreShow)
                        {
                            ShowAdsBtn(gamewl);
                        }
                        break;
                }        
            }
            else if (gamewl.adtype == 1) // 全屏类型广告，不在游戏界面中显示
            {
                // Skipping here leaves bShowFullAds as it was, so an ad that was open when
                // gameplay started appears again once the state leaves GAMEPLAY.
                if (GameR.gameState == GameStateRALMEVEL.GAMEPLAY)
                {
                    continue;
                }
                if (gamewl.texture != null)
                {
                    if (bSwitchPage)
                    {
                        // With showinterval 30, a new full-screen ad opens only 30 seconds after
                        // the previous one opened or was closed, and only while hasShowCount is
                        // below showcount.
                        if ((preShowTime == 0) || (Time.time - preShowTime > gamewl.showinterval))
                        {
                            if (gamewl.hasShowCount < gamewl.showcount)
                            {
                                bShowFullAds = true;
                                showFullAdsIndex = i;
                                bSwitchPage = false;
                                preShowTime = Time.time;
                                gamewl.hasShowCount++;
                            }
                        }
                    }
                    if (bShowFullAds && showFullAdsIndex == i)
                    {
                        ShowAdsFullads(gamewl);
                    }
                }
            }
            
        }
    }

    // 显示全屏类型广告
    void ShowAdsFullads(GameWL gamewl)
    {
        Texture2D tmptex = null;
        if (gamewl.texture == null)
        {
            tmptex = gameImgTmp;
        }
        else
        {
            tmptex = gamewl.texture;
        }
        // 关闭按钮事件
        if (GUI.Button(new Rect((Screen.width - tmptex.width) * 0.5f + tmptex.width - gameCloseTmp.width, (Screen.height - tmptex.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), ""))
        {
            // Restarting the timer at close measures the next interval from when the player
            // dismissed this ad.
            preShowTime = Time.time;
            bShowFullAds = false;
            bSwitchPage = true;
        }
        else 
            if (GUI.Button(new Rect((Screen.width - tmptex.width) * 0.5f, (Screen.height - tmptex.height) * 0.5f, tmptex.width, tmptex.height), ""))
            {
                // Reached only when the close button did not fire this pass; a package starting
                // with "http" opens as a web address, and any other value goes to the platform
                // download call.
                if (gamewl.package.StartsWith("http"))
                {
                    Application.OpenURL(gamewl.package);
                }
                else
                {
                    U3dCall.OpenDownload(gamewl.package);
                }
            }
        // The buttons have empty labels and only supply click areas; these textures are what the
        // player sees. On 800x480 a 400x240 image sits at (200,120), with the close image placed
        // so its right edge meets the image's right edge at 600.
        GUI.DrawTexture(new Rect((Screen.width - tmptex.width) * 0.5f, (Screen.height - tmptex.height) * 0.5f, tmptex.width, tmptex.height), tmptex);
        GUI.DrawTexture(new Rect((Screen.width - tmptex.width) * 0.5f + tmptex.width - gameCloseTmp.width, (Screen.height - tmptex.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), gameCloseTmp);
    }

    // 显示按钮类型广告
    void ShowAdsBtn(GameWL gamewl)
    {
        Texture2D tmptex = null;
        if (gamewl.texture == null)
        {
            tmptex = gameImgTmp;
        }
        else
        {
            tmptex = gamewl.texture;
        }
        // Buttons run left to right: with startx 20, a 60-wide image and space 5, the next ad
        // starts at 85.
        if (GUI.Button(new Rect(startx, starty, tmptex.width, tmptex.height), ""))
        {
            if (gamewl.package.StartsWith("http"))
            {
                Application.OpenURL(gamewl.package);
            }
            else
            {
                U3dCall.OpenDownload(gamewl.package);
            }
        }

        GUI.DrawTexture(new Rect(startx, starty, tmptex.width, tmptex.height), tmptex);
        startx += tmptex.width;
        startx += space;

    }
       
    /// <summary>
    /// Saves one ad's image to the local path named by its filename, using a coroutine on this
    /// component.
    /// </summary>
    public void DownloadImg(GameWL gamewl)
    {
        FileManager fileManager = new FileManager();
        StartCoroutine(fileManager.DownloadFile(gamewl.img, fileManager.PathForFile(gamewl.filename)));
    }

    // 下载广告图片到本地
    public void DownloadImg()
    {
        for(int i=0;i<AdsWL.gameWLManager.gameWLS.Count;i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];
            FileManager fileManager = new FileManager();
            StartCoroutine(fileManager.DownloadFile(gamewl.img, fileManager.PathForFile(gamewl.filename)));
        }
    }
}
