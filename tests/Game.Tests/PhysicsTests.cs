// The camera ray that picks a grid place, a skill collider's trigger reaching TriggerMono, and
// WebRequestManager's requests against a local HTTP listener.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

namespace Game.Tests
{
    public class PhysicsTests
    {
        /// <summary>
        /// Makes a cube collider of side size centred on pos, on the named layer. The default size
        /// 5 puts the top face of a box at the origin at y = 2.5.
        /// </summary>
        static GameObject Box(string name, Vector3 pos, string layer, float size = 5)
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            go.layer = LayerMask.NameToLayer(layer);
            go.AddComponent<BoxCollider>().size = Vector3.one * size;
            return go;
        }

        /// <summary>
        /// Makes a SinglePlace that points at a fresh group and returns that group, so the test can
        /// compare mode.currentGroup with it by identity.
        /// </summary>
        static UnitGroupBase Place(GameObject go)
        {
            var group = new GameObject("Group").AddComponent<UnitGroupBase>();
            go.AddComponent<SinglePlace>().GroupBase = group;
            return group;
        }

        // What an unmasked ray from the camera through the point's screen position hits first.
        static string Hit(Camera camera, Vector3 point)
            => Physics.Raycast(camera.ScreenPointToRay(camera.WorldToScreenPoint(point)), out RaycastHit hit) ? hit.collider.name : null;

        [Fact]
        public void MouseDownPicksTheGroupOnThePlaceUnderThePointerOnly()
        {
            EngineLoop.Reset();
            // The camera sits 20 up and 12 back, pitched 55° down. It carries the tag that
            // Camera.main looks up.
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 20, -12);
            cam.transform.rotation = Quaternion.Euler(55, 0, 0);
            var camera = cam.AddComponent<Camera>();
            var mode = new GameObject("Mode").AddComponent<GameMode_GridBattle>();

            var place = Box("Place", Vector3.zero, "Place");
            var group = Place(place);
            // Ground between the camera and the place, and a place-like cell on the ground layer.
            Vector3 top = new Vector3(0, 2.5f, 0);
            // This small box sits halfway along the line from the camera to the place's top face,
            // so an unmasked ray to that point stops on it first.
            Box("Ground", Vector3.Lerp(cam.transform.position, top, 0.5f), "Ground", 2);
            // This cell has a SinglePlace but is on the Ground layer. The null at the first
            // MouseDown shows the pick goes by layer, not by component.
            Place(Box("GroundCell", new Vector3(10, 0, 0), "Ground"));
            // A place beyond the pick distance (GridFlySpeed).
            var far = Box("FarPlace", cam.transform.position + (new Vector3(-20, 0, 10) - cam.transform.position).normalized * 150, "Place");
            Place(far);
            Assert.Equal("Ground", Hit(camera, top));
            // An unmasked ray does reach the far place, so the null on that click comes from its
            // distance, not from anything in the way.
            Assert.Equal("FarPlace", Hit(camera, far.transform.position));

            Input.mousePosition = camera.WorldToScreenPoint(new Vector3(10, 0, 0));
            mode.MouseDown();
            Assert.Null(mode.currentGroup);
            Input.mousePosition = camera.WorldToScreenPoint(far.transform.position);
            mode.MouseDown();
            Assert.Null(mode.currentGroup);

            // Even with the Ground box in front of this point, MouseDown picks the place's group,
            // so its ray passes through the Ground layer.
            Input.mousePosition = camera.WorldToScreenPoint(top);
            mode.MouseDown();
            Assert.Same(group, mode.currentGroup);
            // A Place-masked ray of length 100 lands within 0.01 of the top face's centre. The
            // camera is about 21.2 units from it (√(17.5² + 12²)).
            Assert.True(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 100, LayerMask.GetMask("Place")));
            Assert.True(Vector3.Distance(top, hit.point) < 0.01f);
        }

        [Fact]
        public void SkillColliderMovingIntoAUnitEntersOnce()
        {
            EngineLoop.Reset();
            var unit = new GameObject("Unit");
            unit.transform.position = new Vector3(5, 0, 0);
            unit.AddComponent<Unit>();
            var body = unit.AddComponent<CapsuleCollider>();

            var fx = new GameObject("Crab_Pliers");
            fx.AddComponent<SphereCollider>().isTrigger = true;
            var trigger = fx.AddComponent<TriggerMono>();
            int hits = 0;
            // Only an entry by the unit's own capsule counts, so any other collider entering
            // leaves hits unchanged.
            trigger.OnTriggerEnterCallback = other => { if (other == body && other.GetComponent<Unit>() != null) hits++; };
            // 0.25 a frame: the sphere (r 0.5) touches the capsule (r 0.5) from x = 4 (frame 16) on, and the
            // trigger pass sees it at the start of the next frame.
            fx.transform.DOMove(new Vector3(5, 0, 0), 1f).SetEase(Ease.Linear);

            EngineLoop.Frames(16);
            Assert.Equal(0, hits);
            // The tween ends at frame 20 and the sphere stays inside the capsule up to frame 26,
            // yet hits stays 1: a trigger that keeps overlapping does not enter again.
            EngineLoop.Frames(10);
            Assert.Equal(1, hits);
        }

        [Fact]
        public void WebRequestManagerGetsAndPostsToALocalServer()
        {
            EngineLoop.Reset();
            // Port 0 lets the system choose a free port. The listener is stopped again so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using var server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // The server echoes the method, path, content type, Token header and body, separated
            // by spaces, and answers /missing with 404.
            Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    var ctx = await server.GetContextAsync();
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    string reply = ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + ctx.Request.ContentType
                        + " " + ctx.Request.Headers["Token"] + " " + body;
                    ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            });

            var web = new GameObject("WebRequestManager").AddComponent<WebRequestManager>();
            Assert.Same(web, WebRequestManager.Instance);
            string got = null, posted = null, headed = null, missing = "unset";
            web.GetRequest(url + "ping", h => got = h.text);
            web.PostRequest(url + "echo", "{\"a\":1}", h => posted = h.text);
            // Header names and values are given as two lists matched by position, which is how
            // "abc" shows up in the reply.
            web.PostRequestByHeaders(url + "auth", "{}", h => headed = h.text, new() { "Token" }, new() { "abc" });
            // missing starts as "unset" so that a callback that ran with nothing can be told apart
            // from one that never ran.
            web.GetRequest(url + "missing", h => missing = h?.text);

            var clock = Stopwatch.StartNew();
            // Replies arrive on other threads. Frames are pumped with 2 ms pauses until all four
            // callbacks have run, for at most 10 s.
            while ((got == null || posted == null || headed == null || missing == "unset") && clock.Elapsed.TotalSeconds < 10)
            {
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(2);
            }
            // A GET has no content type, Token or body, so the reply is "GET /ping" followed by
            // three spaces; Trim removes them.
            Assert.Equal("GET /ping", got?.Trim());
            // The double space is the missing Token header.
            Assert.Equal("POST /echo application/json;charset=utf-8  {\"a\":1}", posted);
            Assert.Equal("POST /auth application/json;charset=utf-8 abc {}", headed);
            // The 404 request ended with a null handler or a null text, since ?. covers both.
            Assert.Null(missing);
        }
    }
}
