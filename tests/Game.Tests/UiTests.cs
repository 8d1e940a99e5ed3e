// Clicks delivered the way the host's `click NAME` delivers them reach the game's own handlers.
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiTests
    {
        static string Click(string name)
        {
            var output = new StringWriter();
            Host.Commands.Run("click " + name, output);
            return output.ToString();
        }

        static GameObject Ui(string name, Transform parent, params System.Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        [Fact]
        public void HostClickReachesTheGameHandlersOfAReachableObject()
        {
            EngineLoop.Reset();
            var canvas = Ui("Canvas", null, typeof(Canvas), typeof(GraphicRaycaster));
            var btn = Ui("BtnOk", canvas.transform, typeof(Image));
            Ui("Label", btn.transform, typeof(TextMeshProUGUI));
            int plain = 0, guide = 0;
            object param = null;

            // The parameterised callback, also from a click on a child without a handler of its own.
            ClickEventListener.Get(btn).RegistOnClick(p => param = p, 7);
            Assert.Equal("", Click("BtnOk"));
            Assert.Equal(7, param);
            param = null;
            Click("Label");
            Assert.Equal(7, param);

            // A second registration replaces the first; the guide's listener beside it hears the same click.
            btn.SetButtonClick(p => plain++);
            CommonFunction.SetButtonClick2(btn, p => guide++);
            param = null;
            Click("BtnOk");
            Assert.Equal((1, 1, null), (plain, guide, param));

            // An inactive object, or one under a CanvasGroup that lets rays through, takes no click.
            btn.SetActive(false);
            Assert.Contains("no active object", Click("BtnOk"));
            Assert.False(PointerDriver.Click(btn));
            btn.SetActive(true);
            canvas.AddComponent<CanvasGroup>().blocksRaycasts = false;
            Click("BtnOk");
            Assert.Equal((1, 1), (plain, guide));
            Object.DestroyImmediate(canvas.GetComponent<CanvasGroup>());

            // Button.onClick through CommonFunction, only while the button is interactable.
            var button = Ui("BtnBuy", canvas.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
            int bought = 0;
            CommonFunction.SetButtonClick(button, () => bought++);
            CommonFunction.SetButtonClick(button, () => bought += 10);
            Click("BtnBuy");
            button.interactable = false;
            Click("BtnBuy");
            Assert.Equal(10, bought);
        }
    }
}
