/*
 * Keeps the running score, the high score and the end-of-run tallies in static fields, so gameplay
 * code changes them through static methods and properties without holding the component. Draw
 * reads that shared state every frame and animates values by stepping sizes and alphas once per
 * call. It draws a top score bar, a pop-up of the last points gained, a multiplier readout and,
 * while Box is true, a summary box that fades in. Saving the high score takes two steps: init
 * opens the storage device selector, and a later loadData or finalizeScores call collects the
 * device and then reads or writes one Int32 in GameData.sav.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;

namespace NormansLeap
{   
    class ScoreKeeper : DrawableGameComponent
    {
        public ScoreKeeper(Game game, ContentManager content) :
            base(game)
        {
            // Kept so that Draw can load the font and textures on its first call.
            this.content = content;
        }

        static bool highScoreTrigger = false;

        static int score = 0;
        /// <summary>
        /// Draw shows the top score bar only while this is 1.
        /// </summary>
        static int scorePositionState = 1; // toggle between 0 1 at intervals, then switch back to one at the end
        /// <summary>
        /// Alpha of the points pop-up: increment sets 50 and Draw takes 1 off per call, so the
        /// pop-up fades out over 50 draws.
        /// </summary>
        static int alpha = 50;
        /// <summary>
        /// Fraction from 0 to 1 of the pop-up's path to the screen centre: increment resets it to
        /// 0, and Draw adds 0.02 per call, so it reaches 1 after 50 draws.
        /// </summary>
        static float howFar = 0.0f;
        /// <summary>
        /// Alpha given to both score-bar colors on each draw; it starts at 175, and increment sets
        /// it to 120.
        /// </summary>
        static int alpha1 = 175;
        static int scoreAlpha = 100;
        /// <summary>
        /// Scale of the pop-up: increment sets 5, and Draw adds 0.1 per call with no upper bound.
        /// </summary>
        static float scoreSize = 10;
        /// <summary>
        /// increment sets 1.5 and Draw takes 0.1 off per call down to 1, a pulse of five draws.
        /// </summary>
        static float size1 = 1f;        // for y - regular scales
        static float size2 = 1f;        // for y - high score scales
        /// <summary>
        /// X position of the score copy that slides right once the high-score trigger is set: 200,
        /// 205 and so on up to 1020, which is 165 draws; resetScore puts it back to 200.
        /// </summary>
        static int scoreX = 200;
        static int scoreY = 100;
        /// <summary>
        /// Draw eases chainSize toward this value and clamps the result to 0..1, so any Chain of 1
        /// or more gives the same full-size multiplier.
        /// </summary>
        static int scoreChain = 0;        // for when you pick these up in order
        /// <summary>
        /// Animated scale factor for the multiplier readout: with Chain at 1 it climbs 0.05 per
        /// draw and reaches 1 after 20 draws.
        /// </summary>
        static float chainSize = 1;
        static int numSpheres = 0;      // for final screen - how many nutrients picked up this time      
        static int numElusives = 0;     //                  -           Elusives   "     "                   
        static int numJumpers = 0;
        static int numFish = 0;
        static int multMax = 1;
        /// <summary>
        /// Drawn right-aligned just left of the "x" in the multiplier readout.
        /// </summary>
        static int current = 0;         // for scoring score
        static int multiplier = 0;
        /// <summary>
        /// Worked out only in the Box setter, not on each draw.
        /// </summary>
        static int percent = 0;

        /// <summary>
        /// While this is false, Draw returns before loading or drawing anything.
        /// </summary>
        static bool active = true;      // state if game is running or not - for menu and death states

        /// <summary>
        /// Wraps GameLoadRequested; loadData clears it once a usable device has been read or the
        /// selector returned none.
        /// </summary>
        static public bool Request
        {
            get { return GameLoadRequested; }
            set { GameLoadRequested = value; }
        }
        
        /// <summary>
        /// Fades the summary box in by 0.01 per draw, so it is opaque after 100 draws.
        /// </summary>
        static float boxAlpha = 0.0f;
        static bool drawBox = false;
        /// <summary>
        /// Points from the latest increment, shown by the pop-up; only a value above zero is drawn.
        /// </summary>
        static int inc = 0;

        /// <summary>
        /// Draw rebuilds color with the alpha of alpha, and it rebuilds color1 and color2 with
        /// alpha1.
        /// </summary>
        Color color = new Color(255, 255, 255, 150);
        Color color1 = new Color(255, 200, 200, 120);
        Color color2 = new Color(180, 255, 255, 120);

        /// <summary>
        /// These take the value scoreAlpha has when the instance is built; Draw does not rebuild
        /// them.
        /// </summary>
        Color multiColor = new Color(180, 255, 180, (byte)scoreAlpha);
        Color colorChain = new Color(255, 255, 255, (byte)scoreAlpha);
        Color xColor = new Color(255, 255, 180, (byte)scoreAlpha);
        Color colorChain1 = new Color(255, 0, 0, (byte)scoreAlpha);

        static SpriteFont scoreFont = null;
        Texture2D boxTexture;
        Texture2D dismissTexture;
        SpriteBatch spriteBatch;

        /// <summary>
        /// While this is set, Draw returns before drawing anything.
        /// </summary>
        bool fake = false;

        static int highScore = 0;
        /// <summary>
        /// Adds the points, restarts the pop-up animation and raises the high score to match if it
        /// is passed; for example, score 90 and high score 100 plus increment(20) gives 110 for
        /// both.
        /// </summary>
        public static void increment(int value, Vector2 where)
        {
            howFar = 0;

            alpha = 50;
            alpha1 = 120;
            scoreSize = 5;
            size1 = 1.5f;

            score += value;
            inc = value;

            if (score > highScore)
                highScore = score;
        }

        /// <summary>
        /// Scales the whole score, so score 40 with mult 3 gives 120, and mult 0 sets it to zero;
        /// the high score only ever rises here, and the pop-up is not restarted.
        /// </summary>
        public static void multiply(int mult)
        {
            score *= mult;

            if (score > highScore)
                highScore = score;
        }

        public static int Score
        {
            get { return score; }
        }

        public static int Chain
        {
            get { return scoreChain; }
            set { scoreChain = value; }
        }

        public static int Spheres
        {
            get { return numSpheres; }
            set { numSpheres=value; }
        }

        public static int Elusives
        {
            get { return numElusives; }
            set { numElusives = value; }
        }

        public static bool Active
        {
            set { active = value; }
        }

        public static int Current
        {
            get { return current; }
            set { current = value; }
        }

        public static int Multiplier
        {
            get { return multiplier; }
            set { multiplier = value; }
        }

        /// <summary>
        /// This and the write-only properties after it feed only the summary box rows.
        /// </summary>
        public static int MaxHeight
        {
            set { maxHeight = value; }
        }

        public static int Jumpers
        {
            set { numJumpers = value; }
        }

        public static int Fish
        {
            set { numFish = value; }
        }

        public static int MaxMult
        {
            set { multMax = value; }
        }
        
        static int maxHeight = 0;

        /// <summary>
        /// The setter can lower the high score; GetSavedData writes the field directly.
        /// </summary>
        public static int HighScore
        {
            get { return highScore; }
            set { highScore = value; }
        }

        /// <summary>
        /// Also clears inc, so the last pop-up value is not drawn afterwards.
        /// </summary>
        public bool Fake
        {
            set { fake = value; inc = 0; }
        }

        /// <summary>
        /// boxAlpha resets to 0 only when Box is set false while it is already false, so a single
        /// hide followed by a show brings the box back at its old alpha. percent is worked out when
        /// Box is set: score 45 with high score 60 gives 75, and a high score of 0 leaves the
        /// previous percent.
        /// </summary>
        public static bool Box
        {
            get { return drawBox; }
            set 
            {
                if (value == false && drawBox == false)
                    boxAlpha = 0;

                drawBox = value;
                if (highScore > 0)
                    percent = (int)((float)score / highScore * 100);
            }
        }

        /// <summary>
        /// Loads its assets on first use and creates the SpriteBatch lazily, then draws all overlay
        /// elements between one Begin and End pair.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!active || fake)
                return;

            if(scoreFont == null)
                scoreFont = content.Load<SpriteFont>("Fonts\\machFont");
            if (boxTexture == null)
                boxTexture = content.Load<Texture2D>("MenuSprites\\score_0000_Shape-1");
            if (dismissTexture == null)
                dismissTexture = content.Load<Texture2D>("MenuSprites\\PressAtoContinue");

            howFar += 0.02f;
            if (howFar > 1)
                howFar = 1;

            Viewport view = Game.GraphicsDevice.Viewport;

            if (spriteBatch == null)
                spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            spriteBatch.Begin();

            string sbScore = inc.ToString();

            Vector2 loc = scoreFont.MeasureString(sbScore) / 2;

            string words = "High Score: ";

            // Runs from the pop-up's start point, at 81.5% of width and 80% of height, to the
            // viewport centre. On a 1280x720 view it runs from (1043.2, 576) by (-403.2, -216), so
            // at howFar 0.5 the pop-up sits at (841.6, 468).
            Vector2 move = new Vector2(view.Width / 2, view.Height / 2) - new Vector2(view.Width * 0.815f, view.Height * 0.8f);

            loc = scoreFont.MeasureString(sbScore) / 2;
            if (inc > 0)
                spriteBatch.DrawString(scoreFont, sbScore, new Vector2(view.Width * 0.815f, view.Height * 0.8f) + move * howFar, color, 0, loc, scoreSize, SpriteEffects.None, 0.0f);

            if (scorePositionState == 1)
            {
                sbScore = "Score: ";
                spriteBatch.DrawString(scoreFont, sbScore, new Vector2(view.Width * 0.15f, view.Height / 10f), color1, 0, Vector2.Zero, size1, SpriteEffects.None, 0.0f);
                sbScore = (Score).ToString();
                spriteBatch.DrawString(scoreFont, sbScore, new Vector2(view.Width * 0.25f, view.Height / 10f), color2, 0, Vector2.Zero, size1, SpriteEffects.None, 0.0f);

                spriteBatch.DrawString(scoreFont, words, new Vector2(view.Width * 0.6f, view.Height / 10f), color1, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
                words = HighScore.ToString();
                spriteBatch.DrawString(scoreFont, words, new Vector2(view.Width * 0.78f, view.Height / 10f), color2, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
                if (score > highScore && highScoreTrigger == false)
                    highScoreTrigger = true;

                // Draws the moving copy of the score until scoreX passes 1020, and each draw moves
                // it 5 pixels.
                if (highScoreTrigger == true && scoreX <= 1020)
                {
                    string tempScore = "" + Score;

                    spriteBatch.DrawString(scoreFont, tempScore, new Vector2(scoreX, view.Height / 10f), color2, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.0f);
                    
                    scoreX += 5;                    
                }
            }

            string stringCurr = "" + Current;
            string stringMult = "" + multiplier;

            string stringSpheresInfo = "" + numSpheres;
            string stringElusInfo = "+" + numElusives;

            // chainSize rises by 0.05 and is then pulled back by 0.2 if it is more than 0.2 above
            // Chain, or by 0.05 if it is just above Chain.
            chainSize+=0.05f;
            if (chainSize > Chain+0.2f)
                chainSize -= 0.2f;
            else if (chainSize > Chain)
                chainSize -= 0.05f;

            if (chainSize==0 && scoreAlpha>0)
                scoreAlpha--;
            else
                scoreAlpha = 100;

            chainSize = MathHelper.Clamp(chainSize, 0, 1);
            Vector2 loc2 = scoreFont.MeasureString(stringSpheresInfo) / 2 * (1+chainSize/4);


            // Shown once score, multiplier or current is above zero. Each piece is drawn twice,
            // first in black offset by 2 pixels as a shadow and then in color, and the "x" and the
            // multiplier scale up to 1.5 with chainSize.
            if (score > 0 || multiplier > 0 || current > 0)
            {

                loc = scoreFont.MeasureString("x") / 2;
                spriteBatch.DrawString(scoreFont, "x", new Vector2(view.Width * 0.815f + 2, view.Height * 0.8f + 2), Color.Black, 0, loc, 1 + chainSize / 2, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(scoreFont, "x", new Vector2(view.Width * 0.815f, view.Height * 0.8f), xColor, 0, loc, new Vector2(1 + chainSize / 2, 1 + chainSize / 2), SpriteEffects.None, 0.0f);
                loc = scoreFont.MeasureString(stringCurr) / 2; float xdim = scoreFont.MeasureString(stringCurr).X;
                // An origin X of the full text width makes the number end at its anchor point, so
                // it grows leftward away from the "x".
                loc.X = xdim;
                spriteBatch.DrawString(scoreFont, stringCurr, new Vector2(view.Width * 0.8f + 2, view.Height * 0.8f + 2), Color.Black, 0, loc, 1, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(scoreFont, stringCurr, new Vector2(view.Width * 0.8f, view.Height * 0.8f), colorChain, 0, loc, 1, SpriteEffects.None, 0.0f);
                loc = scoreFont.MeasureString(stringMult) / 2;
                // An origin X of 0 makes the multiplier grow rightward from 82.5% of the width.
                loc.X = 0;
                spriteBatch.DrawString(scoreFont, stringMult, new Vector2(view.Width * 0.825f + 2, view.Height * 0.8f + 2), Color.Black, 0, loc, 1 + chainSize / 2, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(scoreFont, stringMult, new Vector2(view.Width * 0.825f, view.Height * 0.8f), multiColor, 0, loc, 1 + chainSize / 2, SpriteEffects.None, 0.0f);
            }

            alpha--;
            if (alpha <= 0)
                alpha = 0;

            // The pop-up keeps growing while alpha fades it out.
            scoreSize += 0.1f;

            size1 -= 0.1f;
            if (size1 <= 1)
                size1 = 1;
            size2 -= 0.1f;
            color = new Color(color.R, color.G, color.B, (byte)alpha);
            color1 = new Color(255,200,200,  (byte)alpha1);
            color2 = new Color(180, 255, 255, (byte)alpha1);

            // Drawing final box.

            if (drawBox)
            {
                // Clamped so the float Color constructor gets an alpha between 0 and 1.
                boxAlpha += 0.01f;
                boxAlpha = MathHelper.Clamp(boxAlpha, 0, 1);
                Color boxColor = new Color(1f, 1f, 1f, boxAlpha);
                spriteBatch.Draw(boxTexture, new Vector2(view.Width / 2, view.Height / 2), null, boxColor, 0, new Vector2(boxTexture.Width / 2, boxTexture.Height / 2), 1f, SpriteEffects.None, 0);

                Color textColor = new Color(1f, 0.1f, 0.1f, boxAlpha);

                string text = "Nutrients: ";
                Vector2 loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.3f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = numSpheres.ToString();
                // Each row centres its label at half the width and puts its value ending at 70% of
                // the width, since the origin X is the full text width; rows step down by 5% of
                // the height, from 30% to 60%.
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width *0.7f, view.Height * 0.3f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);


                text = "Elusives: ";
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.35f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = numElusives.ToString();
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width * 0.7f, view.Height * 0.35f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);

                text = "Starfish: "; 
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.4f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = numFish.ToString();
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width * 0.7f, view.Height * 0.4f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);

                text = "Jumpers: ";
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.45f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = numJumpers.ToString();
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width * 0.7f, view.Height * 0.45f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                

                text = "Best Multiplier: ";
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.5f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = multMax.ToString();
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;

                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width * 0.7f, view.Height * 0.5f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);

                text = "Height: ";
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.55f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = maxHeight.ToString();
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;

                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width*0.7f, view.Height *0.55f), textColor, 0, loca,1f, SpriteEffects.None, 0.0f);

                text = "% of High Score: ";
                loca = scoreFont.MeasureString(text) / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width / 2, view.Height * 0.6f), boxColor, 0, loca, 1f, SpriteEffects.None, 0.0f);
                text = percent+"%";
                loca = scoreFont.MeasureString(text);
                loca.Y = loca.Y / 2;
                spriteBatch.DrawString(scoreFont, text, new Vector2(view.Width * 0.7f, view.Height * 0.6f), textColor, 0, loca, 1f, SpriteEffects.None, 0.0f);

                text = "Press \"A\" to dismiss";
                loca = scoreFont.MeasureString(text) / 2;
                Color textColor2 = new Color(1f, 0.5f, 0.5f, boxAlpha);
                // The dismiss prompt is a texture centred at 69% of the height, and it fades in
                // with the box.
                spriteBatch.Draw(dismissTexture, new Vector2(view.Width / 2, view.Height * 0.69f), null, boxColor, 0, new Vector2(dismissTexture.Width / 2, dismissTexture.Height / 2), 1, SpriteEffects.None, 0);
            }

            spriteBatch.End();
        }
        
        static Boolean GameLoadRequested = false;
        static IAsyncResult result = null;
        /// <summary>
        /// Starts the storage selector without blocking; the result waits until loadData or
        /// finalizeScores polls it.
        /// </summary>
        public static void init(PlayerIndex index)
        {
            result = Guide.BeginShowStorageDeviceSelector(index, null, null);
        }

        static StorageDevice device;
        ContentManager content;

        /// <summary>
        /// Needs device to be set; callers check that it is non-null and connected first. If the
        /// file is missing, highScore is left as it is. Otherwise the first four bytes are read as
        /// a little-endian Int32.
        /// </summary>
        private static void GetSavedData()
        {
            using (StorageContainer container = device.OpenContainer("NormansLeap"))
            {
                string filename = Path.Combine(container.Path, "GameData.sav");
                if (!File.Exists(filename))
                    return;

                using (FileStream stream = new FileStream(filename, FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        highScore = reader.ReadInt32();
                    }
                }
            }
        }

        /// <summary>
        /// FileMode.Create replaces any earlier file, so the save holds only the current high
        /// score. device must already be set and connected.
        /// </summary>
        public static void SaveGameData()
        {
            using (StorageContainer container = device.OpenContainer("NormansLeap"))
            {
                string filename = Path.Combine(container.Path, "GameData.sav");
                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(highScore);
                    }
                }
            }
        }

        /// <summary>
        /// Polls the selector without waiting; if it has not finished and no device was obtained
        /// before, this call saves nothing.
        /// </summary>
        public static void finalizeScores()
        {
            if (result != null && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);

                result = null;
            }

            if (device != null && device.IsConnected)
                SaveGameData();
        }

        /// <summary>
        /// While the selector is still open and no device is held, Request stays set so the caller
        /// can try again on a later frame. If the selector returned no usable device, the request
        /// is cleared without loading.
        /// </summary>
        public static void loadData()
        {
            if (result != null && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);
                result = null;

                if (device == null || !device.IsConnected)
                    GameLoadRequested = false;
            }

            if (device != null && device.IsConnected)
            {
                GetSavedData();

                GameLoadRequested = false;
            }
        }

        /// <summary>
        /// Flips 1 to 0 and 0 to 1.
        /// </summary>
        public static void scoreposition()
        {
            scorePositionState++;
            scorePositionState %= 2;
        }

        /// <summary>
        /// Leaves the high score, the tallies and inc as they are; only the score and the sliding
        /// high-score copy start over.
        /// </summary>
        public static void resetScore()
        {
            score = 0;
            highScoreTrigger = false;
            scoreX = 200;
        }
    }
}
