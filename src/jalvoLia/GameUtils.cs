/*
 * Static helpers that format counts, coins and times for display, reset transforms, stretch UI
 * elements, and build DOTween slide-in and slide-out animations.
 */
using DG.Tweening;
using UnityEngine;

namespace jalvoLia
{
    public static class GameUtils
    {
        /// <summary>
        /// 对单位进行处理
        /// </summary>
        public static string UnitParse(int value)
        {
            // Thresholds are strict: 10000 stays in K as "10.0K", 10001 becomes "1.0W", 1500 gives
            // "1.5K" and 1000 prints as "1000".
            if (value > 10000)
            {
                return string.Format("{0:F1}W", (value / 10000.0f));
            }
            else if (value > 1000)
            {
                return string.Format("{0:F1}K", (value / 1000.0f));
            }
            else
            {
                return value.ToString();
            }
        }


        public static void SetTranOrigin(Transform tran)
        {
            // Position and scale are local, but rotation is set in world space.
            tran.localPosition = Vector3.zero;
            tran.rotation = Quaternion.identity;
            tran.localScale = Vector3.one;
        }


        /// <summary>
        /// 铺满UI
        /// </summary>
        public static void SetUIStretch(Transform tran)
        {
            // tran must be a RectTransform, because the as-cast gives null otherwise. Zero offsets
            // make it fill its anchors.
            RectTransform rectTran = tran as RectTransform;
            rectTran.offsetMax = Vector2.zero;
            rectTran.offsetMin = Vector2.zero;
        }


        /// <summary>
        /// 打击数据取整
        /// </summary>
        public static int HitCountParse(float value)
        {
            // Rounds up, then clamps negatives to zero: 2.1 gives 3 and -1.5 gives 0.
            int v = Mathf.CeilToInt(value);
            return v < 0 ? 0 : v;
        }


        /// <summary>
        /// 金币值处理
        /// </summary>
        public static string CoinParse(int value)
        {
            // Values above 1000 show two decimals: 1500 gives "1.50k", while 1000 stays "1000".
            if (value > 1000)
            {
                return string.Format("{0:f2}k", value / 1000.0f);
            }
            else
            {
                return value.ToString();
            }
        }


        /// <summary>
        /// UI进入动画
        /// </summary>
        public static Tweener SetDOAnchorPosIn(RectTransform tran, float x, float y, float time, float delay)
        {
            Vector2 oldPos = tran.anchoredPosition;
            // The element jumps to the offset first, then eases back to its original spot.
            tran.anchoredPosition += new Vector2(x, y);
            Tweener tweener = tran.DOAnchorPos(oldPos, time).SetDelay(delay).SetEase(Ease.OutBack).SetAutoKill();
            return tweener;
        }


        /// <summary>
        /// UI消失动画
        /// </summary>
        public static Tweener SetDOAnchorPosOut(RectTransform tran, float x, float y, float time, float delay)
        {
            // Here x and y are an absolute anchored target, not an offset as in SetDOAnchorPosIn.
            Tweener tweener = tran.DOAnchorPos(new Vector2(x, y), time).SetDelay(delay).SetEase(Ease.OutBack)
                .SetAutoKill();
            return tweener;
        }


        /// <summary>
        /// 毫秒转换成00:00格式
        /// </summary>
        public static string ParseSecond(int millisecond)
        {
            // Traced: 12345 gives second 12 and remainder 345, cut to 34 hundredths, so "12:34";
            // 5070 gives "05:07". The seconds part is not capped, so 120000 gives "120:00".
            int second = millisecond / 1000;
            int centisecond = millisecond % 1000;
            centisecond /= 10;
            string str = string.Empty;
            if (second < 10)
            {
                str += "0";
            }

            str = str + second + ":";
            if (centisecond < 10)
            {
                str += "0";
            }

            str += centisecond;
            return str;
        }


        /// <summary>
        /// num转换
        /// </summary>
        public static string ParseNumber(int num)
        {
            UnityEngine.Debug.Log(num);
            // Exactly 1000 is special-cased because the branch below only handles values above
            // 1000.
            if (num == 1000)
            {
                return "1k";
            }

            if (num > 1000)
            {
                // Digits are truncated, not rounded: 1234 gives "1.23k", 1200 gives "1.2k", 1050
                // gives "1.05k" and 1005 gives "1k".
                int thousands = num / 1000;
                int left = num % 1000;
                if (left >= 100)
                {
                    int hundreds = left / 100;
                    int belowHundred = left % 100;
                    if (belowHundred == 0)
                    {
                        return thousands.ToString("f0") + "." + hundreds.ToString("f0") + "k";
                    }
                    else
                    {
                        int tens = belowHundred / 10;
                        return thousands.ToString("f0") + "." + hundreds.ToString("f0") + tens.ToString("f0") + "k";
                    }
                }
                else if (left / 10 > 0)
                {
                    return thousands.ToString("f0") + ".0" + (left / 10).ToString("f0") + "k";
                }
                else
                {
                    return thousands.ToString("f0") + "k";
                }
            }
            else
            {
                // Values below 1000, including negatives, print unchanged.
                return "" + num;
            }
        }
    }
}
