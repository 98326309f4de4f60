/*
 * Drives one physical cube in the battle: a numbered brick, a hammer, a colourful cube or a
 * red-packet cube, depending on which Set method is called on it. Each Set method fills in level,
 * mass, scale and trail, then calls ResetCubeSkin, which loads a material from the selected skin
 * folder based on the type flags and the number. While cubes overlap, OnTriggerStay either blasts
 * nearby rigidbodies and removes a hammer, or passes matching pairs to brickManager.CubeTogether.
 * Update plays queued spin frames and scrolls the colourful texture, and OnCollisionEnter adds
 * bounce, random torque and a rate-limited impact sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleCube : MonoBehaviour
    {
        public float EnterDeadLine;
        public BattleManager brickManager;
        public bool freedom;
        private Rigidbody rigidbody;
        /// <summary>
        /// Set just before this object is destroyed in OnTriggerStay, so that DestoryHammer does
        /// not destroy it a second time.
        /// </summary>
        private bool isDsty;
        public bool isHammer;
        public bool isColorfull;
        public int level;
        public int number;
        public Color color;

        public Transform Box;
        public bool isRedPacketCube = false;
        /// <summary>
        /// Count of frames still to spin; Update lowers it by one each frame.
        /// </summary>
        public int rotateFrame = 0;
        private TMPro.TextMeshPro _textMeshPro;

        private void Start()
        {
            rigidbody = transform.GetComponent<Rigidbody>();
        }

        private void Update()
        {
            if (rotateFrame > 0)
            {
                // Spins about 1000 degrees per second around Y, with a random wobble of up to 100
                // degrees per second on X and Z, so the speed stays the same at any frame rate.
                transform.Rotate(
                    Random.Range(-100f * Time.deltaTime, 100f * Time.deltaTime),
                    1000f * Time.deltaTime,
                    Random.Range(-100f * Time.deltaTime, 100f * Time.deltaTime));
                rotateFrame--;
            }

            // The colourful cube scrolls its texture upward by 0.005 UV per frame, so the scroll
            // speed depends on frame rate.
            if (isColorfull)
            {
                var offset = transform.Find("Box").GetComponent<Renderer>().material.mainTextureOffset;
                transform.Find("Box").GetComponent<Renderer>().material.mainTextureOffset =
                    new Vector2(offset.x, offset.y + 0.005f);
            }
        }

        public void CubeRotateFrame(int frame)
        {
            // Adds to the count instead of replacing it, so repeated calls make the spin last
            // longer.
            rotateFrame += frame;
        }

        /// <summary>
        /// Position at the last impact sound; it starts at the origin, so the first collision after
        /// moving 1.5 units away from there plays the sound.
        /// </summary>
        Vector3 lastPosition = Vector3.zero;
        public void OnCollisionEnter(Collision other)
        {
            if (other.transform.tag == "Cube")
            {
                var velocity = rigidbody.velocity.magnitude;
                if (velocity > 0.5f)
                {
                    // This line is only reached when speed is above 0.5, so it always gives 0.5,
                    // and the upward force becomes 5 times the mass, for example 0.5 for a level 1
                    // brick of mass 0.1.
                    velocity = velocity < 0.5f ? velocity : 0.5f;
                    rigidbody.AddForce(Vector3.up * velocity * rigidbody.mass * 10);
                }
            }
            // Plays the sound only after the cube has moved more than 1.5 units since the last
            // one, so a cube resting in a pile does not play it on every contact.
            if ((lastPosition - transform.position).magnitude > 1.5f)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.BrickCollision, true);
                lastPosition = transform.position;
            }
            // The integer overload of Random.Range excludes the maximum, so each torque axis gets
            // a whole number from -10 to 9.
            rigidbody.AddTorque(new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)));
        }
        
        private void OnTriggerStay(Collider other)
        {
            // The cube's collider is on a child object, so the BattleCube is looked up on the
            // parent of the collider that was touched.
            if (other.tag == "Cube" && other.transform.parent.GetComponent<BattleCube>() != null)
            {
                if (isHammer && transform.GetComponent<BattleCube>().freedom)
                {
                    // A hammer that touches another cube pushes away every rigidbody within 6
                    // units, including cubes that it does not touch.
                    Collider[] colliders = Physics.OverlapSphere(transform.position, 6f);
                    foreach (var collider in colliders)
                    {
                        if (collider.GetComponent<Rigidbody>())
                        {
                            // The upward lift grows with the size of the pushed cube; a 1.4 scale
                            // box gives an upwards modifier of 3.92. It needs a child named Box on
                            // each rigidbody that is found.
                            float size = collider.transform.Find("Box").localScale.x * 2.8f;
                            collider.GetComponent<Rigidbody>()
                                .AddExplosionForce(2f, transform.position, 10, size, ForceMode.Impulse);
                        }
                    }

                    isDsty = true;
                    Destroy(transform.gameObject);
                }
                else if (other.transform.parent.GetComponent<BattleCube>().level == level ||
                         isColorfull)
                {
                    // OnTriggerStay runs on every physics step while the cubes overlap, and each
                    // cube of the pair gets its own call, so CubeTogether can be reached more than
                    // once for the same pair.
                    brickManager.CubeTogether(transform, other.transform.parent);
                }
            }
        }

        public IEnumerator DestoryHammer()
        {
            // The 0.8 second wait is longer than the 0.75 seconds of pulse tweens that
            // SetHammerCube starts.
            yield return new WaitForSeconds(0.8f);
            if (isHammer && !isDsty)
            {
                Destroy(this.transform.gameObject);
            }
        }

        //设置被生成的方块
        public void SetCube(BattleManager manager, int value1, int value2, int value3, bool isStatic = false)
        {
            level = value1;
            number = value2;
            // Mass grows by 15% and box scale by 10% for each level above 1. For example, level 3
            // gives a mass of 0.1 × 1.3 = 0.13 and a scale of 1.2 × 1.4 = 1.68.
            var mass = 0.1f * (1 + (level - 1) * 0.15f);
            var value = (1 + (level - 1) * 0.1f) * 1.4f;
            Box.parent.GetComponent<Rigidbody>().mass = mass;
            brickManager = manager;
            // This must run before the trail lines below, because ResetCubeSkin sets color from
            // number. number has to be set first too.
            ResetCubeSkin(Singleton<BattleModel>.Instance.SelectBall);
            Box.localScale = Vector3.one * value;
            Box.GetComponent<TrailRenderer>().startColor = color;
            Box.GetComponent<TrailRenderer>().material.SetColor("_TintColor", color);
            Box.GetComponent<TrailRenderer>().startWidth = value;
            Box.GetComponent<TrailRenderer>().endWidth = value * 0.6f;
            foreach (var meshGeneration in GetComponentsInChildren<BattleMeshGeneration>())
            {
                // Picks the digit texture at number minus value3 minus one; for example, number 5
                // with value3 2 reads index 2.
                meshGeneration.setNumber(brickManager.NumberTexture2Ds[number - value3 - 1]);
            }
        }

        public void SetHammerCube(BattleManager manager)
        {
            var mass = 5;
            level = 0;
            isColorfull = false;
            isHammer = true;
            Box.parent.GetComponent<Rigidbody>().mass = mass;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            var value = 2;
            // Five tweens run one after another, 0.15 seconds apart: 0.7×, 1.3×, 0.7×, 1.3× and
            // then 1× of the base size. The hammer ends at scale 2.
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.15f);
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.3f);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.45f);
            Box.DOScale(Vector3.one * value * 1, 0.15f).SetEase(Ease.OutSine).SetDelay(0.6f);
            Color colors = Color.black;
            Box.GetComponent<TrailRenderer>().startColor = colors;
            Box.GetComponent<TrailRenderer>().material.SetColor("_TintColor", colors);
            Box.GetComponent<TrailRenderer>().startWidth = value;
            Box.GetComponent<TrailRenderer>().endWidth = value * 0.6f;
            foreach (var meshGeneration in GetComponentsInChildren<BattleMeshGeneration>())
            {
                meshGeneration.gameObject.SetActive(false);
            }

            // isHammer is already true here, so the HammerCube material is loaded.
            ResetCubeSkin(Singleton<BattleModel>.Instance.SelectBall);
        }

        public void SetColorFullCube(BattleManager manager)
        {
            var mass = 50;
            isColorfull = true;
            isHammer = false;
            Box.parent.GetComponent<Rigidbody>().mass = mass;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            var value = 1.4f;
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.15f);
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.3f);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.45f);
            Box.DOScale(Vector3.one * value * 1, 0.15f).SetEase(Ease.OutSine).SetDelay(0.6f);
            Box.GetComponent<TrailRenderer>().startColor = color;
            Box.GetComponent<TrailRenderer>().material.SetColor("_TintColor", color);
            Box.GetComponent<TrailRenderer>().startWidth = value;
            Box.GetComponent<TrailRenderer>().endWidth = value * 0.6f;
            foreach (var meshGeneration in GetComponentsInChildren<BattleMeshGeneration>())
            {
                meshGeneration.gameObject.SetActive(false);
            }

            ResetCubeSkin(Singleton<BattleModel>.Instance.SelectBall);
        }

        public void SetRedPacketCube(BattleManager manager)
        {
            // With isColorfull true, ResetCubeSkin takes the ColorFullCube branch even before
            // isRedPacketCube is set. Unlike the other Set methods, this one leaves the mass as it
            // is.
            isColorfull = true;
            isHammer = false;
            brickManager = manager;
            Box.GetComponent<MeshRenderer>().material.SetColor("_Color", noColor);
            var value = 1.4f;
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.15f);
            Box.DOScale(Vector3.one * value * 0.7f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.3f);
            Box.DOScale(Vector3.one * value * 1.3f, 0.15f).SetEase(Ease.OutSine).SetDelay(0.45f);
            Box.DOScale(Vector3.one * value * 1, 0.15f).SetEase(Ease.OutSine).SetDelay(0.6f);
            Box.GetComponent<TrailRenderer>().startColor = color;
            Box.GetComponent<TrailRenderer>().material.SetColor("_TintColor", color);
            Box.GetComponent<TrailRenderer>().startWidth = value;
            Box.GetComponent<TrailRenderer>().endWidth = value * 0.6f;
            foreach (var meshGeneration in GetComponentsInChildren<BattleMeshGeneration>())
            {
                meshGeneration.gameObject.SetActive(false);
            }
            ResetCubeSkin(Singleton<BattleModel>.Instance.SelectBall);
            RInstancePrefabLoader.Load(PathUtils.BattlePrefabResourcePath + "RedPacketCube",true, transform,
                (ok, go) =>
                {
                    if (ok)
                    {
                        // The flag is set only after the child prefab has loaded, so it stays
                        // false when loading fails.
                        isRedPacketCube = true;
                    }
                },false);
        }

        private Vector3 m_preVelocity = Vector3.zero;

        private int rotateSpeed = 20;

        /// <summary>
        /// White with zero alpha, written to the material of special cubes before their skin
        /// material arrives.
        /// </summary>
        private Color noColor = new Color(1f, 1f, 1f, 0f);

        /// <summary>
        /// Ten brick colours, picked by (number - 2) % 10; they match the BrickCube0 to BrickCube9
        /// material names.
        /// </summary>
        private Color[] cubeColors = new[]
        {
            new Color(1f, 0.72f, 0.04f, 1f),
            new Color(0.52f, 0.84f, 0.12f, 1f),
            new Color(0.02f, 0.87f, 0.99f, 1f),
            new Color(0.37f, 0.54f, 0.97f, 1f),
            new Color(0.74f, 0.45f, 1f, 1f),
            new Color(1f, 0.33f, 0.66f, 1f),
            new Color(0.02f, 0.97f, 0.58f, 1f),
            new Color(1f, 1f, 0.08f, 1f),
            new Color(1f, 0.44f, 0.03f, 1f),
            new Color(1f, 0.1f, 0.01f, 1f)
        };

        public void ResetCubeSkin(int index)
        {
            // Red-packet cubes use the colourful material, and that branch is checked before the
            // hammer branch.
            if (isColorfull || isRedPacketCube)
            {
                RSimpleResourceLoader<RMaterialLoader, Material>.Load(
                    PathUtils.CombinePath(PathUtils.BattleMaterialResourcePath, "Skin" + index + "/ColorFullCube"),
                    (isOK, material) => { Box.GetComponent<MeshRenderer>().material = material; }, false);
            }
            else if (isHammer)
            {
                RSimpleResourceLoader<RMaterialLoader, Material>.Load(
                    PathUtils.CombinePath(PathUtils.BattleMaterialResourcePath, "Skin" + index + "/HammerCube"),
                    (isOK, material) => { Box.GetComponent<MeshRenderer>().material = material; }, false);
            }
            else
            {
                if (number == 1)
                {
                    // Number 1 uses its own colour and the BrickCube10 material, which is outside
                    // the cycle of ten.
                    color = new Color(1, 0.41f, 0.41f);
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load(
                        PathUtils.CombinePath(PathUtils.BattleMaterialResourcePath, "Skin" + index + "/BrickCube10"),
                        (isOK, material) => { Box.GetComponent<MeshRenderer>().material = material; }, false);
                }
                else
                {
                    // Numbers 2 and 12 both give index 0, so colours repeat every ten numbers. The
                    // remainder keeps its sign in C#, so this branch needs number to be 2 or more.
                    color = cubeColors[(number - 2) % 10];
                    RSimpleResourceLoader<RMaterialLoader, Material>.Load(
                        PathUtils.CombinePath(PathUtils.BattleMaterialResourcePath,
                            "Skin" + index + "/BrickCube" + ((number - 2) % 10)),
                        (isOK, material) => { Box.GetComponent<MeshRenderer>().material = material; }, false);
                }
            }
        }
    }
}
