/*
 * Builds the twenty payline overlays once from scene objects and then shows or hides them on
 * demand. Start first runs Init to collect the line containers L1 to L20, the head marker inside
 * each container and the fifteen points under Points. Draw then turns each _lineN route into
 * stretched, rotated copies of ImgLine parented to that line's container. Finally every line is
 * hidden. ShowLine, HideLine and HideAllLine only switch containers on or off. SetSpriteLine
 * restyles the segments Draw created, so before Start it finds none and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Normelor.Slot.VuongQuocNormelorNew {
    public class DrawLine : BSingleton<DrawLine> {
        Color _color;

        public Image ImgLine;

        public Sprite[] SprLine;

        /// <summary>
        /// Line containers L1 to L20, where index i holds line i+1; every segment of a line is
        /// parented here, so one SetActive shows or hides the whole line.
        /// </summary>
        GameObject[] _line = new GameObject[20];

        GameObject[] _listHeadLines = new GameObject[20];

        /// <summary>
        /// Fifteen shared points P1 to P15 under Points; routes name them by 1-based number, so
        /// point n is read at index n-1.
        /// </summary>
        GameObject[] _listPoint = new GameObject[15];

        /// <summary>
        /// Each route begins with its own line number, which selects the head marker, and continues
        /// with point numbers; n entries give n-1 segments, so _line20 draws head 20 to P15, P15 to
        /// P14, P14 to P2 and P2 to P1.
        /// </summary>
        int[] _line20 = { 20, 15, 14, 2, 1 };
        int[] _line8 = { 8, 1, 12, 3, 14, 5 };
        int[] _line2 = { 2, 1, 5 };
        int[] _line14 = { 14, 10, 14, 2, 6 };
        int[] _line17 = { 17, 10, 14, 12, 6 };

        int[] _line7 = { 7, 11, 12, 8, 14, 15 };
        int[] _line1 = { 1, 6, 10 };
        int[] _line10 = { 10, 6, 2, 13, 4, 10 };
        int[] _line15 = { 15, 15, 9, 7, 11 };

        int[] _line9 = { 9, 11, 2, 13, 4, 15 };
        int[] _line3 = { 3, 11, 15 };
        int[] _line18 = { 18, 10, 4, 2, 6 };
        int[] _line5 = { 5, 6, 7, 13, 9, 10 };

        int[] _line12 = { 12, 5, 13, 1 };
        int[] _line6 = { 6, 1, 2, 8, 4, 5 };
        int[] _line16 = { 16, 5, 9, 7, 1 };
        int[] _line11 = { 11, 15, 3, 11 };

        int[] _line19 = { 19, 5, 4, 12, 11 };
        int[] _line13 = { 13, 10, 4, 12, 6 };
        int[] _line4 = { 4, 6, 7, 3, 9, 10 };

        /// <summary>
        /// Every segment Image made by Draw across all twenty lines, kept together so SetSpriteLine
        /// can restyle them in one pass.
        /// </summary>
        List<Image> _listLineSprite = new List<Image>();

        float _lineHeight = 38f;

        void Start() {
            Init();
            Draw(_line1, _line[0]);
            Draw(_line2, _line[1]);
            Draw(_line3, _line[2]);
            Draw(_line4, _line[3]);
            Draw(_line5, _line[4]);
            Draw(_line6, _line[5]);
            Draw(_line7, _line[6]);
            Draw(_line8, _line[7]);
            Draw(_line9, _line[8]);
            Draw(_line10, _line[9]);
            Draw(_line11, _line[10]);
            Draw(_line12, _line[11]);
            Draw(_line13, _line[12]);
            Draw(_line14, _line[13]);
            Draw(_line15, _line[14]);
            Draw(_line16, _line[15]);
            Draw(_line17, _line[16]);
            Draw(_line18, _line[17]);
            Draw(_line19, _line[18]);
            Draw(_line20, _line[19]);
            // Lines are built while visible and hidden afterwards, so nothing shows until ShowLine
            // is called.
            for (int i = 0; i < 20; i++) {
                _line[i].SetActive(false);
            }
        }

        void Init() {
            for (int i = 0; i < 20; i++) {
                _line[i] = transform.FindChild("L" + (i + 1)).gameObject;
                _listHeadLines[i] = _line[i].transform.FindChild((i + 1).ToString()).gameObject;
            }
            for (int i = 0; i < 15; i++) {
                _listPoint[i] = transform.FindChild("Points/P" + (i + 1)).gameObject;
            }
        }

        public void ShowLine(int Id) {
			if ( Id > 0 && Id <= _listHeadLines.Length ) {
				_line[Id -1].SetActive (true);
			}
        }

        public void HideLine(int Id) {
			if ( Id > 0 && Id <= _listHeadLines.Length ) {
				_line[Id -1].SetActive (false);
			}
        }

        public void HideAllLine() {
            for (int i = 0; i < _listHeadLines.Length; i++) {
                _line[i].SetActive(false);
            }
        }

        public void SetSpriteLine(int roomId) {
            for(int i = 0; i < _listLineSprite.Count; i++) {
                _listLineSprite[i].sprite = SprLine[roomId - 1];
                _listLineSprite[i].rectTransform.sizeDelta = new Vector2(_listLineSprite[i].rectTransform.sizeDelta.x, SprLine[roomId - 1].textureRect.size.y);
            }
        }

        /// <summary>
        /// Makes one Image per consecutive pair in the route: the first pair joins the head marker
        /// to a point, and later pairs join two points. Each segment is placed at the midpoint of
        /// its ends, given a width equal to their distance and a height of _lineHeight, and rotated
        /// by LineAngle; for example, _line1 {1, 6, 10} gives head 1 to P6 and P6 to P10.
        /// </summary>
        void Draw(int[] listPoints, GameObject content) {
            for (int i = 0; i < listPoints.Length - 1; i++) {
                Image img = Instantiate(ImgLine);
                img.transform.SetParent(content.transform);
                _listLineSprite.Add(img);
                if (i == 0) {
                    img.transform.localPosition = LinePosition(_listHeadLines[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]);
                    img.transform.localScale = Vector3.one;
                    img.rectTransform.sizeDelta = new Vector2(LineLength(_listHeadLines[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]), _lineHeight);
                    img.transform.localEulerAngles = new Vector3(0, 0, LineAngle(_listHeadLines[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]));
                }
                else if (i > 0) {
                    img.transform.localPosition = LinePosition(_listPoint[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]);
                    img.transform.localScale = Vector3.one;
                    img.rectTransform.sizeDelta = new Vector2(LineLength(_listPoint[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]), _lineHeight);
                    img.transform.localEulerAngles = new Vector3(0, 0, LineAngle(_listPoint[listPoints[i] - 1], _listPoint[listPoints[i + 1] - 1]));
                }
            }
        }

        /// <summary>
        /// Returns the tilt in degrees, from -90 to 90, whichever end comes first: asin of the
        /// vertical gap over the length, negated when the segment falls from left to right. For
        /// ends (0,0) and (30,40), 40/50 = 0.8 and asin gives about 53.13 degrees in either order;
        /// with equal x values the result is -90 or 90 depending on order, both a vertical bar.
        /// </summary>
        float LineAngle(GameObject obj1, GameObject obj2) {
            if (obj1.transform.localPosition.y - obj2.transform.localPosition.y < 0) {
                if (obj1.transform.localPosition.x - obj2.transform.localPosition.x < 0) {
                    return Mathf.Asin(DistanceY(obj1, obj2) / LineLength(obj1, obj2)) * 180 / Mathf.PI;
                }
                return Mathf.Asin(-DistanceY(obj1, obj2) / LineLength(obj1, obj2)) * 180 / Mathf.PI;
            }
            else {
                if (obj1.transform.localPosition.x - obj2.transform.localPosition.x < 0) {
                    return Mathf.Asin(-DistanceY(obj1, obj2) / LineLength(obj1, obj2)) * 180 / Mathf.PI;
                }
                return Mathf.Asin(DistanceY(obj1, obj2) / LineLength(obj1, obj2)) * 180 / Mathf.PI;
            }
        }

        Vector2 LinePosition(GameObject obj1, GameObject obj2) {
            return new Vector2((obj1.transform.localPosition.x + obj2.transform.localPosition.x) / 2,
                                (obj1.transform.localPosition.y + obj2.transform.localPosition.y) / 2);
        }

        /// <summary>
        /// Straight distance between the two localPosition values, used both as segment width and
        /// as the divisor in LineAngle.
        /// </summary>
        float LineLength(GameObject obj1, GameObject obj2) {
            return Vector3.Distance(obj1.transform.localPosition, obj2.transform.localPosition);
        }

        float DistanceX(GameObject obj1, GameObject obj2) {
            return Mathf.Abs(obj1.transform.localPosition.x - obj2.transform.localPosition.x);
        }

        float DistanceY(GameObject obj1, GameObject obj2) {
            return Mathf.Abs(obj1.transform.localPosition.y - obj2.transform.localPosition.y);
        }
    }
}
