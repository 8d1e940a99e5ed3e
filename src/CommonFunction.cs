using System;
using System.Collections.Generic;
using Coffee.UIEffects;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared helpers: texts and buttons, quality colours and frames, time stamps, the
/// player's currencies and rewards, and unit placement in battle. The UI helpers return early on a
/// null target, as Extensions does.
/// </summary>
public static class CommonFunction
{
    #region 界面
    /// <summary>
    /// Sets the text as given. It has no params so it does not clash with
    /// Extensions.SetTxt(TextMeshProUGUI, string, params object[]) and never formats.
    /// </summary>
    public static void SetTxt(this TextMeshProUGUI txt, string str)
    {
        if (txt == null)
        {
            return;
        }
        txt.text = str;
    }

    /// <summary>
    /// Sets the Language table text of langId, formatted with args when any are given. An id the
    /// table does not hold, such as 0, gives an empty text.
    /// </summary>
    public static void SetTxt(this TextMeshProUGUI txt, int langId, params object[] args)
    {
        if (txt == null)
        {
            return;
        }
        txt.text = RefLanguageList.Instance.Get(langId, args);
    }

    /// <summary>
    /// Each call replaces the callback set before; the callback is called with null.
    /// </summary>
    public static void SetButtonClick(this GameObject go, Action<object> cb)
    {
        if (go == null)
        {
            return;
        }
        ClickEventListener.Get(go).RegistOnClick(cb);
    }

    /// <summary>
    /// removeOld true clears the listeners added before, so repeated calls do not stack; false
    /// adds this one beside them.
    /// </summary>
    public static void SetButtonClick(Button btn, Action cb, bool removeOld = true)
    {
        if (btn == null)
        {
            return;
        }
        if (removeOld)
        {
            btn.onClick.RemoveAllListeners();
        }
        if (cb != null)
        {
            btn.onClick.AddListener(() => cb());
        }
    }

    /// <summary>
    /// The same through ClickEventListener2, so a second handler (the guide's) can sit beside the
    /// button's own one.
    /// </summary>
    public static void SetButtonClick2(GameObject go, Action<object> cb)
    {
        if (go == null)
        {
            return;
        }
        ClickEventListener2.Get(go).RegistOnClick(cb);
    }

    public static void RemoveButtonClick2(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        ClickEventListener2 listener = go.GetComponent<ClickEventListener2>();
        if (listener != null)
        {
            listener.RegistOnClick((Action)null);
        }
    }

    /// <summary>
    /// Greys the Images through a UIEffect in Grayscale mode (factor 1 grey, 0 normal). recursive
    /// takes the children too, includeInactive also the inactive ones; disableRaycast makes the
    /// greyed images stop catching clicks. Without it a grey object stays clickable.
    /// </summary>
    public static void SetGray(this GameObject go, bool gray, bool recursive = true, bool disableRaycast = false, bool includeInactive = true)
    {
        if (go == null)
        {
            return;
        }
        Image[] images = recursive ? go.GetComponentsInChildren<Image>(includeInactive) : new Image[] { go.GetComponent<Image>() };
        foreach (Image img in images)
        {
            if (img == null)
            {
                continue;
            }
            UIEffect effect = img.GetComponent<UIEffect>();
            if (effect == null)
            {
                // An image that was never greyed needs no effect to look normal.
                if (!gray)
                {
                    continue;
                }
                effect = img.gameObject.AddComponent<UIEffect>();
            }
            effect.effectMode = EffectMode.Grayscale;
            effect.effectFactor = gray ? 1 : 0;
            if (disableRaycast)
            {
                img.raycastTarget = !gray;
            }
        }
    }

    /// <summary>
    /// Grey and not clickable, or normal and clickable again.
    /// </summary>
    public static void SetGray2Enable(this GameObject go, bool gray)
    {
        SetGray(go, gray, true, true);
    }

    public static void SetObjActive(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// Sprite by name, its atlas found through MgrSprite. An empty name clears the sprite; the
    /// image shows only while it has one, as with Extensions.SetSprite.
    /// </summary>
    public static void SetIcon(Image img, string spriteName)
    {
        if (img == null)
        {
            return;
        }
        img.sprite = string.IsNullOrEmpty(spriteName) ? null : MgrSprite.Ins.GetSprite(spriteName);
        img.enabled = img.sprite != null;
    }

    /// <summary>
    /// The "Topic" quality frame of Main_Atlas. kind 0 is a monster card, 1 a skill card; both use
    /// the same frames.
    /// </summary>
    public static void SetQuality(this Image img, int quality, int kind = 0)
    {
        img.SetSprite("Main_Atlas", "Topic" + quality);
    }

    /// <summary>
    /// list[idx] when it is there; otherwise the child of parent at idx, when it carries T and is
    /// not in the list yet; otherwise a clone of parent's first child, added under parent. The
    /// item is put in the list at idx. Callers set it active themselves.
    /// </summary>
    public static T GetNewItem<T>(ref List<T> list, int idx, Transform parent) where T : Component
    {
        if (list == null)
        {
            list = new List<T>();
        }
        if (idx < list.Count && list[idx] != null)
        {
            return list[idx];
        }
        T item = null;
        if (idx < parent.childCount)
        {
            item = parent.GetChild(idx).GetComponent<T>();
            if (item != null && list.Contains(item))
            {
                item = null;
            }
        }
        if (item == null && parent.childCount > 0)
        {
            GameObject clone = UnityEngine.Object.Instantiate(parent.GetChild(0).gameObject, parent);
            item = clone.GetComponent<T>();
        }
        while (list.Count < idx)
        {
            list.Add(null);
        }
        if (idx < list.Count)
        {
            list[idx] = item;
        }
        else
        {
            list.Add(item);
        }
        return item;
    }

    /// <summary>
    /// Tweens content until the centre of item sits at the centre of viewport, only along the
    /// directions the ScrollRect scrolls and never past the ends of content.
    /// </summary>
    public static void CenterOnItem(RectTransform item, ScrollRect scroll, RectTransform viewport, RectTransform content, float dur,
        TweenCallback done = null, Ease ease = Ease.OutCubic, float delay = 0)
    {
        if (item == null || viewport == null || content == null)
        {
            return;
        }
        Transform space = content.parent != null ? content.parent : content;
        Vector2 itemCenter = space.InverseTransformPoint(item.TransformPoint(item.rect.center));
        Vector2 viewMin = space.InverseTransformPoint(viewport.TransformPoint(viewport.rect.min));
        Vector2 viewMax = space.InverseTransformPoint(viewport.TransformPoint(viewport.rect.max));
        Vector2 contentMin = space.InverseTransformPoint(content.TransformPoint(content.rect.min));
        Vector2 contentMax = space.InverseTransformPoint(content.TransformPoint(content.rect.max));
        Vector2 delta = (viewMin + viewMax) * 0.5f - itemCenter;

        delta.x = ClampMove(delta.x, contentMin.x, contentMax.x, viewMin.x, viewMax.x, scroll == null || scroll.horizontal);
        delta.y = ClampMove(delta.y, contentMin.y, contentMax.y, viewMin.y, viewMax.y, scroll == null || scroll.vertical);

        content.DOAnchorPos(content.anchoredPosition + delta, dur).SetEase(ease).SetDelay(delay).OnComplete(done);
    }

    /// <summary>
    /// A content no longer than the view does not move on that axis; a longer one moves at most
    /// until its edge meets the view's edge.
    /// </summary>
    private static float ClampMove(float move, float contentMin, float contentMax, float viewMin, float viewMax, bool canMove)
    {
        if (!canMove || contentMax - contentMin <= viewMax - viewMin)
        {
            return 0;
        }
        return Mathf.Clamp(move, viewMax - contentMax, viewMin - contentMin);
    }

    /// <summary>
    /// The canvas-local point over a world position seen by the main camera; an overlay canvas
    /// converts with no camera, the others with their own.
    /// </summary>
    public static Vector2 WorldPointToUIPoint(Canvas canvas, Vector3 worldPos)
    {
        Camera cam = Camera.main;
        if (canvas == null || cam == null)
        {
            return Vector2.zero;
        }
        Vector2 screenPos = cam.WorldToScreenPoint(worldPos);
        Camera uiCam = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, screenPos, uiCam, out localPos);
        return localPos;
    }

    /// <summary>
    /// Takes the object from the GamePool (a clone of Resources "Prefab/" + path) and puts it
    /// under parent at its prefab's local position and scale 1. Null when the prefab is missing.
    /// </summary>
    public static T InstantiateMono<T>(string path, Transform parent) where T : Component
    {
        GameObject go = GamePool.Ins != null ? GamePool.Ins.GetGO(path, true, GamePool.PoolType.Prefab) : null;
        if (go == null)
        {
            GameObject prefab = Loader.Get<GameObject>("Prefab/" + path);
            if (prefab == null)
            {
                return null;
            }
            go = UnityEngine.Object.Instantiate(prefab);
        }
        go.transform.SetParent(parent, false);
        go.transform.localScale = Vector3.one;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// The first T on the transform or one of its parents, or null.
    /// </summary>
    public static T FindComponentParent<T>(Transform trans) where T : Component
    {
        while (trans != null)
        {
            T comp = trans.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
            trans = trans.parent;
        }
        return null;
    }

    /// <summary>
    /// Depth first through all children (not the root itself); null when none has the name.
    /// </summary>
    public static Transform FindTransformInAllChild(Transform root, string name)
    {
        return FindInAllChild(root, t => t.name == name);
    }

    public static Transform FindTransformInAllChildWithTag(Transform root, string tag)
    {
        return FindInAllChild(root, t => t.CompareTag(tag));
    }

    private static Transform FindInAllChild(Transform root, Func<Transform, bool> match)
    {
        if (root == null)
        {
            return null;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (match(child))
            {
                return child;
            }
            Transform found = FindInAllChild(child, match);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
    #endregion

    #region 格式与品质
    /// <summary>
    /// Red for a price the player cannot pay.
    /// </summary>
    public static Color colorRed = new Color(1f, 0.2f, 0.2f);

    /// <summary>
    /// Gold for one diamond: a shortfall of 250 gold asks for 3 diamonds.
    /// </summary>
    public const int Diamond2Gold = 100;

    /// <summary>
    /// Language ids of the quality names, from quality 1 (white) to 5 (orange).
    /// </summary>
    private static readonly int[] QualityNameIds = { 2311, 2312, 2313, 2314, 2315 };

    /// <summary>
    /// The colours of RecruitItem.GetQualityColor: 2 green, 3 blue, 4 purple, 5 orange, the rest white.
    /// </summary>
    public static Color GetQualityColor(int quality)
    {
        return RecruitItem.GetQualityColor(quality);
    }

    /// <summary>
    /// The quality colour at half alpha, for the tint behind a card.
    /// </summary>
    public static Color GetQualityColorByAlpha(int quality)
    {
        Color color = GetQualityColor(quality);
        color.a = 0.5f;
        return color;
    }

    /// <summary>
    /// The frame sprite of a quality in Main_Atlas, e.g. "Quality_3"; its glow is named with
    /// "Quality_glow_" in front instead.
    /// </summary>
    public static string GetQualityImgName(int quality)
    {
        return "Quality_" + quality;
    }

    /// <summary>
    /// The localised quality name; empty for a quality outside 1 to 5.
    /// </summary>
    public static string GetQualityStr(int quality)
    {
        if (quality < 1 || quality > QualityNameIds.Length)
        {
            return string.Empty;
        }
        return RefLanguageList.Instance.Get(QualityNameIds[quality - 1]);
    }

    /// <summary>
    /// RRGGBB with no '#', for rich text such as "&lt;color=#{0}&gt;".
    /// </summary>
    public static string ColorToHex(Color color)
    {
        return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
    }

    private static int ToByte(float value)
    {
        return Mathf.Clamp(Mathf.RoundToInt(value * 255), 0, 255);
    }

    /// <summary>
    /// RRGGBB or RRGGBBAA, with or without a leading '#'; alpha defaults to 255.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        float r = Convert.ToInt32(hex.Substring(0, 2), 16) / 255f;
        float g = Convert.ToInt32(hex.Substring(2, 2), 16) / 255f;
        float b = Convert.ToInt32(hex.Substring(4, 2), 16) / 255f;
        float a = hex.Length >= 8 ? Convert.ToInt32(hex.Substring(6, 2), 16) / 255f : 1f;
        return new Color(r, g, b, a);
    }

    /// <summary>
    /// The slot badge of Equip_Atlas; items, materials and None have none.
    /// </summary>
    public static string GetEquipTypeIcon(EquipType type)
    {
        if (type == EquipType.None || type == EquipType.Item || type == EquipType.Material)
        {
            return string.Empty;
        }
        return "EquipType_" + type;
    }

    /// <summary>
    /// Spaces become non-breaking, so the text does not wrap at them.
    /// </summary>
    public static string ClearSpace(this string str)
    {
        return RefLanguageList.ClearSpace(str);
    }

    /// <summary>
    /// Countdown text: 3725 gives "01:02:05", 125 gives "02:05"; the hours are not cut at a day.
    /// </summary>
    public static string ParseSecondsToString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int hour = seconds / 3600;
        int minute = seconds % 3600 / 60;
        int second = seconds % 60;
        return (hour > 0 ? hour.ToString("D2") + ":" : string.Empty) + minute.ToString("D2") + ":" + second.ToString("D2");
    }
    #endregion

    #region 时间与设备
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static long lastUid;

    /// <summary>
    /// Unix seconds. A local (or unspecified) time is taken as local, so adding the result to the
    /// local-time epoch gives the same time back.
    /// </summary>
    public static int GetIntTime(DateTime time)
    {
        return (int)GetLongTime(time);
    }

    public static long GetLongTime(DateTime time)
    {
        return (long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// Calendar days in local time from then to now (both Unix seconds): 23:59 to 00:01 is one day.
    /// A then of 0 (never) gives many.
    /// </summary>
    public static int GetDays(long now, long then)
    {
        DateTime nowDate = UnixEpoch.AddSeconds(now).ToLocalTime().Date;
        DateTime thenDate = UnixEpoch.AddSeconds(then).ToLocalTime().Date;
        return (int)(nowDate - thenDate).TotalDays;
    }

    /// <summary>
    /// The current time in milliseconds, raised where needed so that no two calls give the same
    /// value; used as an item uid.
    /// </summary>
    public static long GetNowLongTime()
    {
        long now = (DateTime.UtcNow.Ticks - UnixEpoch.Ticks) / TimeSpan.TicksPerMillisecond;
        lastUid = Math.Max(now, lastUid + 1);
        return lastUid;
    }

    /// <summary>
    /// A new id for this install; the caller keeps it in the player's save.
    /// </summary>
    public static string GetDeviceUniqueId()
    {
        return Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// "Chinese" for a Chinese system, otherwise "English".
    /// </summary>
    public static string GetDeviceLanguage()
    {
        string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        return lang == "zh" ? GameSettings.gameDataLanguage_Chinese : GameSettings.gameDataLanguage_English;
    }
    #endregion

    #region 货币与奖励
    /// <summary>
    /// Windows that show a currency refresh on this broadcast.
    /// </summary>
    private static void RefreshCurrency()
    {
        Messenger.Broadcast(MessengerEvent.RefreshCurrency);
    }

    public static bool CanBuyByGD(int gold)
    {
        return BasePrefData<PlayerData>.Instance.Gold >= gold;
    }

    /// <summary>
    /// Adds or spends diamonds. A spend the player cannot pay changes nothing, skips onSuccess and
    /// returns false; with autoAuto it also shows the shortage hint (1010) itself. Otherwise the
    /// value is saved, the currency refresh is sent and onSuccess runs. fxPos is where a gain's
    /// effect would start and transaction names the source; neither changes the result.
    /// </summary>
    public static bool ProcessingPlayerCT(int n, bool add, Vector3 fxPos, Action onSuccess = null, bool autoAuto = false, string transaction = "")
    {
        PlayerData player = BasePrefData<PlayerData>.Instance;
        if (add)
        {
            player.Diamond += n;
        }
        else
        {
            if (player.Diamond < n)
            {
                if (autoAuto)
                {
                    BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(1010);
                }
                return false;
            }
            player.Diamond -= n;
        }
        player.Save();
        RefreshCurrency();
        if (onSuccess != null)
        {
            onSuccess();
        }
        return true;
    }

    /// <summary>
    /// Adds or spends gold as ProcessingPlayerCT does diamonds. force takes the gold even when
    /// the player has less (an event's loss), leaving 0.
    /// </summary>
    public static bool ProcessingPlayerGold(int n, bool add, Vector3 pos = default, Action cb = null, string mark = "", bool force = false)
    {
        PlayerData player = BasePrefData<PlayerData>.Instance;
        if (add)
        {
            player.Gold += n;
        }
        else
        {
            if (player.Gold < n && !force)
            {
                return false;
            }
            player.Gold = Math.Max(0, player.Gold - n);
        }
        player.Save();
        RefreshCurrency();
        if (cb != null)
        {
            cb();
        }
        return true;
    }

    /// <summary>
    /// Through GameControl's EnergyControl, which saves and keeps the refill timer. A spend the
    /// player cannot pay returns false and skips cb; on success cb runs (entering a battle waits
    /// for it).
    /// </summary>
    public static bool ProcessingPlayerEnergy(int n, bool add, Vector3 pos = default, Action cb = null)
    {
        EnergyControl energyCtrl = GameControl.Instance.EnergyCtrl;
        if (add)
        {
            energyCtrl.AddEnergy(n);
            RefreshCurrency();
        }
        else if (!energyCtrl.UseEnergy(n))
        {
            // UseEnergy sends the currency refresh itself when it succeeds.
            return false;
        }
        if (cb != null)
        {
            cb();
        }
        return true;
    }

    public static void ProcessingPlayerExp(int exp, Vector3 pos)
    {
        BasePrefData<PlayerData>.Instance.AddExp(exp);
        Messenger.Broadcast("UPDATE_EXP_UI");
    }

    /// <summary>
    /// Adds num of the material or item id to the bag and saves it.
    /// </summary>
    public static void ProcessingPlayerItem(int id, int num)
    {
        PlayerBag bag = BasePrefData<PlayerBag>.Instance;
        bag.Set(id, bag.GetCount(id) + num);
        bag.Save();
    }

    /// <summary>
    /// Grants a reward, its amount times multiple (1 for a normal claim, 2 for an ad claim),
    /// rounded down. Params: a count for currencies, keys, exp and GetRandomCard; "id_count" for
    /// cards, skills and items (a chest counts 1); an equip id; NewChest the NewChestData text,
    /// rolled once per whole multiple and shown by the ChestOpenPanel, which grants what it rolls.
    /// _from names the source.
    /// </summary>
    public static void AddNewReward(RewardData data, float multiple, Transform fxFrom = null, string _from = "")
    {
        if (data == null)
        {
            return;
        }
        Vector3 pos = fxFrom != null ? fxFrom.position : Vector3.zero;
        PlayerData player = BasePrefData<PlayerData>.Instance;
        RewardType type = (RewardType)data.RewardType;
        switch (type)
        {
            case RewardType.Gold:
                ProcessingPlayerGold(Multiply(data.RewardParam.ToInt(), multiple), true, pos, null, _from);
                break;
            case RewardType.Diamond:
                ProcessingPlayerCT(Multiply(data.RewardParam.ToInt(), multiple), true, pos, null, false, _from);
                break;
            case RewardType.Energy:
                ProcessingPlayerEnergy(Multiply(data.RewardParam.ToInt(), multiple), true, pos);
                break;
            case RewardType.Key_1:
            case RewardType.Key_2:
                int keys = Multiply(data.RewardParam.ToInt(), multiple);
                if (type == RewardType.Key_1)
                {
                    player.ChestKey_1 += keys;
                }
                else
                {
                    player.ChestKey_2 += keys;
                }
                player.Save();
                Messenger<int>.Broadcast(MessengerEvent.RefreshKeyState, type == RewardType.Key_1 ? 1 : 2);
                break;
            case RewardType.Card:
            case RewardType.Skill:
                int[] card = data.RewardParam.ToInts('_');
                BasePrefData<CardData>.Instance.AddNum(card[0], Multiply(card.Length > 1 ? card[1] : 1, multiple));
                Messenger.Broadcast(MessengerEvent.RefreshCard);
                break;
            case RewardType.Exp:
                ProcessingPlayerExp(Multiply(data.RewardParam.ToInt(), multiple), pos);
                break;
            case RewardType.Equip:
                PlayerBag bag = BasePrefData<PlayerBag>.Instance;
                int equipId = data.RewardParam.ToInt();
                for (int i = Multiply(1, multiple); i > 0; i--)
                {
                    bag.AddEquip(GetNowLongTime(), equipId, 1);
                }
                bag.Save();
                break;
            case RewardType.Chest:
            case RewardType.Item:
                int[] item = data.RewardParam.ToInts('_');
                int count = type == RewardType.Item && item.Length > 1 ? item[1] : 1;
                ProcessingPlayerItem(item[0], Multiply(count, multiple));
                break;
            case RewardType.NewChest:
                List<ChestPopValue> values = new List<ChestPopValue>();
                for (int i = Mathf.Max(1, Mathf.FloorToInt(multiple)); i > 0; i--)
                {
                    values.AddRange(GameControl.Instance.RandomChestPopValuesByNewChestData(NewChestData.ParseSome(data.RewardParam)));
                }
                if (MgrMainUI.Ins != null)
                {
                    // Prefab is the chest's opening view; without one the normal chest's is used.
                    string chestPath = string.IsNullOrEmpty(data.Prefab) ? "Prefab/UI/Chest1_Open" : data.Prefab;
                    MgrMainUI.Ins.ChestOpenPanel.Open(values, chestPath, _from);
                }
                else
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        AddNewReward(new RewardData() { RewardType = (int)values[i].RewardType, RewardParam = values[i].RewardParam }, 1, fxFrom, _from);
                    }
                }
                break;
            case RewardType.GetRandomCard:
                // One copy each of cards drawn from the player's own card pool, weighted by quality.
                int cards = Multiply(data.RewardParam.ToInt(), multiple);
                if (cards > 0 && BasePrefData<CardData>.Instance.Data.Count > 0)
                {
                    foreach (FightUnit unit in GameControl.Instance.RandomRoleFightUnits(count: cards))
                    {
                        BasePrefData<CardData>.Instance.AddNum(unit.Id, 1);
                    }
                    Messenger.Broadcast(MessengerEvent.RefreshCard);
                }
                break;
        }
    }

    private static int Multiply(int value, float multiple)
    {
        // The small margin keeps e.g. 3 * 0.7f from rounding down to 2.
        return Mathf.FloorToInt(value * multiple + 0.0001f);
    }
    #endregion

    #region 战斗
    /// <summary>
    /// baseValue grown by step (10%) a level on the last one and doubled for each star above 1,
    /// since a star-up merges two units: 100 at level 3, star 2 gives 100 * 1.1 * 1.1 * 2 = 242.
    /// </summary>
    public static int GetPropertyValue(float baseValue, int lv, int star = 1, float step = 0.1f)
    {
        int level = Mathf.Max(lv, 1);
        int stars = Mathf.Max(star, 1);
        return Mathf.RoundToInt(baseValue * Mathf.Pow(1 + step, level - 1) * Mathf.Pow(2, stars - 1));
    }

    /// <summary>
    /// Offsets (x, z) around the origin for count units of this radius, in rows of about
    /// sqrt(count), the centres 2 * radius apart and the whole block centred.
    /// </summary>
    public static Vector3[] GetUnitGroupPos(int count, float radius)
    {
        Vector3[] posList = new Vector3[Mathf.Max(count, 0)];
        int columns = Mathf.Max(1, Mathf.CeilToInt(Mathf.Sqrt(count)));
        int rows = Mathf.Max(1, Mathf.CeilToInt(count / (float)columns));
        float space = radius * 2;
        for (int i = 0; i < posList.Length; i++)
        {
            int row = i / columns;
            // The last row may hold fewer units and is centred on its own.
            int inRow = row == rows - 1 ? count - row * columns : columns;
            int col = i % columns;
            posList[i] = new Vector3((col - (inRow - 1) * 0.5f) * space, 0, ((rows - 1) * 0.5f - row) * space);
        }
        return posList;
    }

    /// <summary>
    /// One unit of fightUnit at each position, facing rotY, initialised with rate and its group
    /// index, and left disabled until the battle enables it.
    /// </summary>
    public static List<Unit> PlaceUnit(int groupId, FightUnit fightUnit, List<Vector3> posList, UnitType unitType, float rotY, float rate = 1)
    {
        List<Unit> units = new List<Unit>();
        if (fightUnit == null || posList == null)
        {
            return units;
        }
        MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(fightUnit.Id);
        for (int i = 0; i < posList.Count; i++)
        {
            Unit unit = SpawnUnit(monsterData, fightUnit, unitType, posList[i], rotY, rate, false, i);
            if (unit == null)
            {
                continue;
            }
            unit.GroupID = groupId;
            DisableUnit(unit);
            units.Add(unit);
        }
        return units;
    }

    /// <summary>
    /// A single unit of monster id with the summoner's star, level, rate and advanced properties
    /// (copied); enabled at once when enableNow, otherwise disabled until EnableUnit.
    /// </summary>
    public static Unit SummonSpawnUnit(UnitType unitType, int id, int star, int lv, Vector3 pos, float rotY, bool enableNow, float rate,
        Dictionary<UnitAdvancePropertyType, float> advancePropertys, bool isSummon = false)
    {
        FightUnit fightUnit = new FightUnit(id, star, lv, CardType.Monster);
        if (advancePropertys != null)
        {
            foreach (var item in advancePropertys)
            {
                fightUnit.SetAdvancePropertyValue(item.Key, item.Value);
            }
        }
        Unit unit = SpawnUnit(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(id), fightUnit, unitType, pos, rotY, rate, isSummon, 0);
        if (unit == null)
        {
            return null;
        }
        if (enableNow)
        {
            EnableUnit(unit);
        }
        else
        {
            DisableUnit(unit);
        }
        return unit;
    }

    private static Unit SpawnUnit(MonsterData monsterData, FightUnit fightUnit, UnitType unitType, Vector3 pos, float rotY, float rate, bool isSummon, int groupIndex)
    {
        if (monsterData == null || GamePool.Ins == null)
        {
            return null;
        }
        GameObject go = GamePool.Ins.GetGO(monsterData.ResName, true, GamePool.PoolType.Model);
        if (go == null)
        {
            return null;
        }
        // A pooled model comes back under the pool's holder.
        go.transform.SetParent(null);
        go.transform.localScale = Vector3.one;
        go.transform.position = pos;
        go.transform.eulerAngles = new Vector3(0, rotY, 0);
        Unit unit = go.GetComponent<Unit>();
        if (unit == null)
        {
            return null;
        }
        unit.Init(fightUnit, unitType, rate, isSummon, groupIndex);
        return unit;
    }

    /// <summary>
    /// Turns movement, avoidance and the collider on and starts the unit (skills, AI, buffs) if it
    /// has not started yet.
    /// </summary>
    public static void EnableUnit(Unit unit)
    {
        if (unit == null)
        {
            return;
        }
        unit.enabled = true;
        if (unit.agent != null)
        {
            unit.agent.enabled = true;
        }
        if (unit.rvoController != null)
        {
            unit.rvoController.enabled = true;
        }
        if (unit.baseCollider != null)
        {
            unit.baseCollider.enabled = true;
        }
        // Init leaves a unit dead until it is started.
        if (unit.Dead)
        {
            unit.UnitStart();
        }
    }

    /// <summary>
    /// Movement, avoidance and the collider off, so the unit stands still and is not hit or pushed.
    /// </summary>
    public static void DisableUnit(this Unit unit)
    {
        if (unit == null)
        {
            return;
        }
        if (unit.agent != null)
        {
            unit.agent.enabled = false;
        }
        if (unit.rvoController != null)
        {
            unit.rvoController.enabled = false;
        }
        if (unit.baseCollider != null)
        {
            unit.baseCollider.enabled = false;
        }
    }

    public static void DisableUnit(GameObject go)
    {
        if (go != null)
        {
            DisableUnit(go.GetComponent<Unit>());
        }
    }

    /// <summary>
    /// Edge to edge: the distance between the centres less both nav radii, below 0 when they
    /// overlap. flat measures on the ground (x, z) only. 9999 when a unit is missing.
    /// </summary>
    public static float GetDisBetweenTwoUnit(Unit a, Unit b, bool flat = true)
    {
        if (a == null || b == null)
        {
            return 9999;
        }
        Vector3 posA = a.transform.position;
        Vector3 posB = b.transform.position;
        if (flat)
        {
            posA.y = 0;
            posB.y = 0;
        }
        return Vector3.Distance(posA, posB) - NavRadius(a) - NavRadius(b);
    }

    private static float NavRadius(Unit unit)
    {
        return unit.MonsterData != null ? unit.MonsterData.NavRadius : 0;
    }

    /// <summary>
    /// Landing spots held by PutOneEmptyCollider until their time runs out.
    /// </summary>
    private class EmptyCollider
    {
        public Vector3 pos;
        public float radius;
        public float endTime;
    }

    private static List<EmptyCollider> emptyColliders = new List<EmptyCollider>();

    /// <summary>
    /// Holds the spot for seconds, so GetSavePoint and GetSaveJumpPoint do not give it to another
    /// unit meanwhile.
    /// </summary>
    public static void PutOneEmptyCollider(Vector3 pos, float radius, float seconds)
    {
        emptyColliders.Add(new EmptyCollider() { pos = pos, radius = radius, endTime = Time.time + seconds });
    }

    /// <summary>
    /// True when no live unit and no held spot overlaps a circle of radius at pos (on the ground);
    /// a unit standing at ignore (the one that moves) does not count.
    /// </summary>
    private static bool IsFreePoint(Vector3 pos, float radius, Vector3 ignore)
    {
        Vector2 pos2 = new Vector2(pos.x, pos.z);
        emptyColliders.RemoveAll(i => i.endTime <= Time.time);
        foreach (EmptyCollider item in emptyColliders)
        {
            if (Vector2.Distance(pos2, new Vector2(item.pos.x, item.pos.z)) < radius + item.radius)
            {
                return false;
            }
        }
        if (RoomDataManager.Ins == null)
        {
            return true;
        }
        foreach (Unit unit in RoomDataManager.Ins.GetAllUnitList())
        {
            if (unit == null || unit.Dead)
            {
                continue;
            }
            Vector2 unitPos = new Vector2(unit.transform.position.x, unit.transform.position.z);
            if (Vector2.Distance(unitPos, new Vector2(ignore.x, ignore.z)) < 0.01f)
            {
                continue;
            }
            if (Vector2.Distance(pos2, unitPos) < radius + NavRadius(unit))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The i-th candidate around center: rings of eight, ring k at 2 * radius * k.
    /// </summary>
    private static Vector3 RingPoint(Vector3 center, float radius, int i)
    {
        int ring = i / 8 + 1;
        // Each ring is turned half a step so its points fall between the last ring's.
        float angle = (i % 8 * 45f + (ring - 1) * 22.5f) * Mathf.Deg2Rad;
        float dis = radius * 2 * ring;
        return center + new Vector3(Mathf.Cos(angle) * dis, 0, Mathf.Sin(angle) * dis);
    }

    /// <summary>
    /// pos when nothing stands there, otherwise the first free of tries points on rings around
    /// it; pos when none is free.
    /// </summary>
    public static Vector3 GetSavePoint(Vector3 pos, float radius, int tries)
    {
        Vector3 none = GetUnvalidVector3();
        if (IsFreePoint(pos, radius, none))
        {
            return pos;
        }
        for (int i = 0; i < tries; i++)
        {
            Vector3 point = RingPoint(pos, radius, i);
            if (IsFreePoint(point, radius, none))
            {
                return point;
            }
        }
        return pos;
    }

    /// <summary>
    /// A free spot next to target for a unit jumping from from: of tries points on rings around
    /// target, the innermost ring with a free one, and there the point farthest from from when
    /// sortFar (behind the target), otherwise the nearest. With none free, the point before target
    /// on the way from from.
    /// </summary>
    public static Vector3 GetSaveJumpPoint(Vector3 target, float radius, Vector3 from, int tries, bool sortFar)
    {
        int bestRing = -1;
        Vector3 best = target;
        float bestDis = 0;
        for (int i = 0; i < tries; i++)
        {
            int ring = i / 8;
            if (bestRing >= 0 && ring > bestRing)
            {
                break;
            }
            Vector3 point = RingPoint(target, radius, i);
            if (!IsFreePoint(point, radius, from))
            {
                continue;
            }
            float dis = Vector3.Distance(point, from);
            if (bestRing < 0 || (sortFar ? dis > bestDis : dis < bestDis))
            {
                bestRing = ring;
                best = point;
                bestDis = dis;
            }
        }
        if (bestRing < 0)
        {
            Vector3 dir = from - target;
            dir.y = 0;
            return target + dir.normalized * radius * 2;
        }
        return best;
    }

    /// <summary>
    /// A random point inside the WalkArea box (world centre and size) at pos's height; pos when
    /// there is no area.
    /// </summary>
    public static Vector3 getRandomPosition(WalkArea area, Vector3 pos)
    {
        if (area == null)
        {
            return pos;
        }
        float x = UnityEngine.Random.Range(area.center.x - area.area.x * 0.5f, area.center.x + area.area.x * 0.5f);
        float z = UnityEngine.Random.Range(area.center.z - area.area.z * 0.5f, area.center.z + area.area.z * 0.5f);
        return new Vector3(x, pos.y, z);
    }

    public static Vector2 positionXZ(Transform trans)
    {
        return new Vector2(trans.position.x, trans.position.z);
    }

    /// <summary>
    /// Signed angle in degrees from one vector to the other, counter-clockwise positive.
    /// </summary>
    public static float VectorAngle(Vector2 from, Vector2 to)
    {
        return Mathf.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * Mathf.Rad2Deg;
    }

    private static readonly Vector3 UnvalidVector3 = new Vector3(-99999f, -99999f, -99999f);

    /// <summary>
    /// A finite stand-in for "no position": a caller that gets it keeps the current position.
    /// </summary>
    public static Vector3 GetUnvalidVector3()
    {
        return UnvalidVector3;
    }

    public static bool IsUnvalidVector3(Vector3 v)
    {
        return v.x == UnvalidVector3.x && v.y == UnvalidVector3.y && v.z == UnvalidVector3.z;
    }
    #endregion
}
