/*
 * Widens the letter spacing of a UI Text by moving its generated vertices. The text is split on
 * newlines to find each line's run of vertices, and each glyph after a line's first is shifted
 * right by _textSpacing times its place in that line.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect {
    public float _textSpacing = 1f;

    public override void ModifyMesh(VertexHelper vh) {
		if (!IsActive() || vh.currentVertCount == 0) {
			return;
		}

		var _text = this.GetComponent<Text>();
		if (_text == null)
		{
			Debug.LogError("Missing Text component");
			return;
		}
		
		var vertexs = new System.Collections.Generic.List<UIVertex>();
		vh.GetUIVertexStream(vertexs);

		var lines = _text.text.Split(new[] { '\n' });
		var lineIndexes = new Line[lines.Length];
		
		// Every row except the last counts one extra character for its newline.
		for (var row = 0; row < lineIndexes.Length; ++row) {
			//以行为单位 起始字符后第一个点 行字符长度
			if (row == 0) {
				lineIndexes[row] = new Line(0, lines[row].Length + 1);
			}
			else if (row > 0 && row < lineIndexes.Length - 1) {
				lineIndexes[row] = new Line(lineIndexes[row - 1].EndVertexIndex + 1, lines[row].Length + 1);
			}
			else {
				lineIndexes[row] = new Line(lineIndexes[row - 1].EndVertexIndex + 1, lines[row].Length);
			}
		}
		
		for (var j = 0; j < lineIndexes.Length; j++) {
			// Starting six entries past the line start leaves the first glyph in place; glyph k
			// moves by k * _textSpacing, so a spacing of 2 moves the third glyph by 4.
			for (var i = lineIndexes[j].StartVertexIndex + 6; i <= lineIndexes[j].EndVertexIndex; i++) {
			   if (i >= 0 && i < vertexs.Count) {
				  var uiVertex = vertexs[i];
				  uiVertex.position += new Vector3(_textSpacing * ((i - lineIndexes[j].StartVertexIndex) / 6), 0, 0);//顶点顺序有规律 6个为一组 从下往上 从左往右（以行为单位）
				  vertexs[i] = uiVertex;
				  if ((i % 6) <= 2) {//前面三个顶点
					 // Stream entries 0–2 of a glyph map to quad vertices 0–2, and entry 4 maps to
					 // vertex 3; entries 3 and 5 repeat corners already set.
					 vh.SetUIVertex(uiVertex, (i / 6) * 4 + (i % 6));//顶点，位置
				  }
				  if ((i % 6) == 4) {//第五个点
					 vh.SetUIVertex(uiVertex, ((i / 6) * 4) + (i % 6) - 1);
				  }
               }
            }
        }
    }

}
