/*
 * Controls the player character: per-frame physics, camera follow, a chained tail animation,
 * layered drawing and gamepad and mouse input. HandleInput reads the controller and mouse,
 * triggers a jump or a reset while on the ground, and drives rumble. update applies gravity and
 * trigger momentum, clamps to the ground and sides, scrolls World.worldCamera, rebuilds the
 * bounding box and repositions the tail. draw then paints the body layers and tail from that
 * state. Controller and mouse state are static, so every instance shares them; bounce, boost and
 * doPulse are public ways to push the player upward or start the eating pulse.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NormansLeap
{
    class Norman : WorldObject
    {
       /// <summary>
       /// Body layer sprites. s1 also sets the shared draw origin and the bounding box size. s2,
       /// s3, s4 and s11 are drawn at the trailing followPos, the rest on the body position.
       /// </summary>
       Texture2D s1;
       Texture2D s2;
       Texture2D s3;
       Texture2D s4;
       Texture2D s5;
       Texture2D s6;
       Texture2D s7;
       Texture2D s8;
       Texture2D s9;
       Texture2D s10;
       Texture2D s11;

       //Tail texture
       Texture2D tail;

       //Current rotation of the sprite
       float rotation;

       //Current scale of the sprite
       float scale;

       //Scale of the tail parts
       float tailScale2;
       float tailScale3;

       //Position of the Player
       Vector2 position;

       //Position to force the back sprites to
       Vector2 followPos;

       //Position vectors of the tail
       Vector2 tailPosition;
       Vector2 tailPosition2;
       Vector2 tailPosition3;
       Vector2 tailPosition4;
       Vector2 tailPosition5;
       Vector2 tailPosition6;

       //Current rotation of the tail
       float tailRotation;
       float tailRotation2;
       float tailRotation3;
       float tailRotation4;
       float tailRotation5;
       float tailRotation6;

       //Current velocity of the sprite
       Vector2 velocity = new Vector2();

       //Center vector
       Vector2 center = new Vector2();
       Vector2 tailCenter;
       Vector2 tailCenter2;
       Random random;

       //Sprite flip
       SpriteEffects flip;

       //Keyboard state
       static KeyboardState keyboard = new KeyboardState();

       //Controller State
       static GamePadState controller = new GamePadState();
       /// <summary>
       /// Gamepad state from the previous HandleInput call, used to detect A and B being released.
       /// </summary>
       GamePadState previous;

       //X movement
       float xmomentum;

       //Squishy thing
       int pulse;
       /// <summary>
       /// Scale of the s9 layer, which updatePulse oscillates on its own cycle apart from scale.
       /// </summary>
       float organScale;

       /// <summary>
       /// Frame countdown for the organ cycle: values above 30 grow organScale, 30 down to 1 shrink
       /// it, and 0 restarts it at 60.
       /// </summary>
       int organPulse = 60;

       /// <summary>
       /// Smallest Y reached so far; upward is negative Y, so this is the highest point. It starts
       /// at 0, so it only changes once the player goes above Y = 0.
       /// </summary>
       float maxHeight;

       /// <summary>
       /// Rumble strength per motor on a 0 to 100 scale. rumble sets it to 100 and HandleInput
       /// fades it.
       /// </summary>
       Vector2 motor = Vector2.Zero;

       /// <summary>
       /// Per-frame change of the tail root's angle; updateTail reuses it and amplifies it down the
       /// segments.
       /// </summary>
       float tailRotationalVelocity;

       //Mouse state
       static MouseState mouse;
       /// <summary>
       /// Mouse state saved at the end of update and compared with mouse to detect a right-button
       /// release.
       /// </summary>
       MouseState previousMouse;

       //Bounding Stuff
       BoundingBox box;
       BoundingSphere sphere;

       //My dynamic tail
       TailSegment[] tails;

       /// <summary>
       /// Make him
       /// </summary>
       public Norman(Texture2D s11, Texture2D s10, Texture2D s9, Texture2D s8, Texture2D s7, Texture2D s6,
           Texture2D s5, Texture2D s4, Texture2D s3, Texture2D s2, Texture2D s1, 
           Texture2D tailTexture)
       {
           // Set our variables
           random = new Random();
           // The parameters arrive from s11 down to s1, the reverse of the field order; each one
           // is stored under its own name.
           this.s11 = s11;
           this.s10 = s10;
           this.s9 = s9;
           this.s8 = s8;
           this.s7 = s7;
           this.s6 = s6;
           this.s5 = s5;
           this.s4 = s4;
           this.s3 = s3;
           this.s2 = s2;
           this.s1 = s1;

           // Normally we won't flip
           flip = SpriteEffects.None;

           // Put them in middle left
           position = new Vector2(300, 300);

           // No movement
           velocity = Vector2.Zero;

           // Set scale
           scale = .8f;
           // The s9 layer starts at the body scale and then pulses around it.
           organScale = scale;

           // Gravity for debugging
           velocity.Y = 1;

           // Center the sprite
           center = new Vector2(s1.Width / 2, s1.Height / 2);

           // Update bounding box
           box = new BoundingBox(new Vector3(position.X - s1.Width * scale / 2, position.Y - s1.Height * scale / 2, 0),
               new Vector3(position.X + s1.Width * scale / 2, position.Y + s1.Height * scale / 2, 0));


           tail = tailTexture;

           // The tail origin is centred horizontally on the top edge, so each segment hangs down
           // from its anchor point.
           tailCenter = new Vector2(tail.Width / 2, 0);
           tailCenter2 = new Vector2((tail.Width / 2) * (tailScale2), 0);
           tailScale2 = scale * .75f;
           tailScale3 = tailScale2 * .75f;


           // Ten tail segments, placed again from the body position on every update.
           tails = new TailSegment[10];

           followPos = position;
       }

       /// <summary>
       /// For when he gets hurt by something
       /// </summary>
       public void bounce()
       {
           // Set his velocity to minimum
           if (velocity.Y > -16f)
               velocity.Y = -16f;

           // Upward is negative Y. The check only replaces a rise weaker than 16 per frame, or a
           // fall, with a rise of 16; a faster rise is kept. The gamepad then vibrates.
           rumble();
       }

       public void boost(float power)
       {
           // Replaces vertical velocity outright: power 1 gives -65. The speed limit in update
           // only caps falling, so this rise is not cut back.
           velocity.Y = -65f*power;
           rumble();
       }
       
       public void doPulse()
       {
           // Restarts the pulse only after updatePulse has taken the previous one below zero.
           // pulse starts at 0, so a call before the first updatePulse does nothing.
           if (pulse < 0)
               pulse = 10;
       }

       /// <summary>
       /// Update his current pulse status, this is for the starfish eating pulse animation.
       /// </summary>
       public void updatePulse()
       {
           // pulse values 10 to 6 shrink scale by .02 each and 5 to 1 grow it back, 0.1 each way,
           // so scale ends where it began. pulse then keeps falling below zero until the next
           // doPulse.
           if (pulse > 5)
               scale -= .02f;

           else if (pulse > 0)
               scale += .02f;

           pulse--;

           // organPulse values 60 to 31 add .01 per frame and 30 to 1 remove it. organScale
           // therefore swings up 0.3 and back over 60 frames, then spends one frame resetting the
           // counter.
           if (organPulse > 30)
           {
               organScale += .01f;
               organPulse--;
           }

           else if (organPulse > 0)
           {
               organScale -= .01f;
               organPulse--;
           }

           else
               organPulse = 60;
       }

       /// <summary>
       /// Update method, call every frame to update position and velocity and bounding boxes and such.
       /// </summary>
       public void update(GameTime gameTime)
       {
           // Sets the shared scale of every Sphere from the player's height. Integer division
           // drops it .01 per full 2000 units: for example, Y = -6000 gives 3 and .57. The result
           // is clamped to the range .2 to .6.
           Sphere.Scale = MathHelper.Clamp(.6f - .01f * (Math.Abs(((int)position.Y) / 2000)), .2f, .6f);
           updatePulse();

           // Accumulate velocity
           velocity += World.Gravity;

           // Check for speed limit
           if(velocity.Y > 50)
           {               
               // A fall faster than 50 is capped at 50. If the player is then above -6000, he is
               // moved to -6000 and the camera moves by the same amount, keeping its offset from
               // him.
               float difference = position.Y - World.worldCamera.Position.Y;
               if(position.Y < -6000)
               {
                   position.Y = -6000f;
                   World.worldCamera.Position = new Vector3(World.worldCamera.Position.X,position.Y- difference, 0);
               }

               velocity.Y = 50;
           }


           //Move him with the triggers
           xmomentum += -2*(controller.Triggers.Left) +
               2 * (controller.Triggers.Right);
           // Each trigger adds up to 2 per frame. After the clamp to ±20, the .9 damping settles
           // at 18 with one trigger fully held, since (x+2)*.9 = x. Momentum decays toward zero
           // once the trigger is released. Body rotation is momentum/20, so it stays within ±.9
           // radians.
           xmomentum = MathHelper.Clamp(xmomentum, -20f, 20f);
           xmomentum *= .9f;
           // Horizontal velocity comes only from momentum, so any X value set elsewhere is
           // overwritten each frame.
           velocity.X = xmomentum;

           

           // Accumulate position
           position += velocity;

           // The ground and side clamps run after the move. Landing zeroes velocity, and the
           // camera step below reads that as standing.
           checkGround();
           checkSides();

           if (position.Y < maxHeight)
               maxHeight = position.Y;

           // When standing with the camera above its rest line, the camera scrolls 3 per frame
           // back toward 0. Rising above mid-screen, or falling past 90% of the screen height,
           // makes the camera move with the player. The camera is then clamped so its Y never
           // exceeds 0.
           if (velocity.Y == 0 && World.worldCamera.Position.Y <= 0)
               World.worldCamera.Position = new Vector3(World.worldCamera.Position.X,
                   World.worldCamera.Position.Y + 3, 0);

           else if (position.Y < World.worldCamera.Position.Y + World.Bounds.Y / 2 &&
               velocity.Y < 0)
               World.worldCamera.Position = new Vector3(World.worldCamera.Position.X,
                   World.worldCamera.Position.Y + velocity.Y, 0);

           else if (position.Y > World.worldCamera.Position.Y + World.Bounds.Y * .9f
               && velocity.Y > 0)
               World.worldCamera.Position = new Vector3(World.worldCamera.Position.X,
                   World.worldCamera.Position.Y + velocity.Y, 0);

           if (World.worldCamera.Position.Y > 0)
               World.worldCamera.Position = new Vector3(World.worldCamera.Position.X, 0, 0);


           //Update the rotation
           rotation = xmomentum/20;

           // Update the bounding box
           updateBounds();

           // The tail is placed after this frame's rotation and scale are final, because it reads
           // both.
           updateTail();

           // Game over if the player hits land!
           if (velocity.Y > 4 && World.GameOver)
           {
               // The score box is raised only in a frame where downward speed is over 4 while
               // World.GameOver is set. The ground clamp zeroes velocity, so this never fires
               // while standing.
               ScoreKeeper.Box = true;
           }

           // Saving the mouse here lets HandleInput see a right-button release as pressed before
           // and released now.
           previousMouse = mouse;
       }

       /// <summary>
       /// Animates tail
       /// </summary>
       private void updateTail()
       {
           Vector2 offset;

           // The root anchors sit 50*scale below the body centre and rotate with the body. The
           // right anchor is 30 to the right, the left anchor 30 to the left, and the centre
           // anchor on the axis.
           offset = new Vector2(30, 50 *scale); 
           offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rotation));
           tailPosition = position + offset;
           // The root angle eases toward the body rotation by a twentieth of the gap each frame:
           // rotation .9 from 0 gives a step of .045. The step is then kept within 1 of rotation.
           tailRotationalVelocity = (rotation - tailRotation)/20;
           tailRotationalVelocity = MathHelper.Clamp(tailRotationalVelocity, rotation - 1, rotation + 1);
           tailRotation += tailRotationalVelocity;
           tails[0].rightPosition = position + offset;

           offset = new Vector2(-30, 50*scale);
           offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rotation));
           tails[0].leftPosition = position + offset;

           offset = new Vector2(0, 50*scale);
           offset = Vector2.Transform(offset, Matrix.CreateRotationZ(rotation));
           tails[0].centerPosition = position + offset;

           tails[0].leftRotation = tailRotation;
           tails[0].rightRotation = tailRotation;
           float tailScale = scale;
           float tailSideScale = scale;
           tails[0].scale = tailScale;
           tails[0].sideScale = tailSideScale;

           // Each segment hangs from the previous one, offset along the previous angle by 65% of
           // its scaled texture height, so neighbouring pieces overlap.
           for (int i = 1; i < tails.Length; i++)
           {
               offset = new Vector2(0, (tail.Height*tailSideScale) * .65f);
               offset = Vector2.Transform(offset, Matrix.CreateRotationZ
                   (tails[i-1].rightRotation));
               tails[i].rightPosition = tails[i - 1].rightPosition + offset;                              

               Vector2 centerOffset = new Vector2(0, (tail.Height * tailScale) * .65f);
               centerOffset = Vector2.Transform(centerOffset, Matrix.CreateRotationZ
                   (tails[i-1].leftRotation));
               tails[i].leftPosition = tails[i - 1].leftPosition + offset;

               tails[i].centerPosition = tails[i-1].centerPosition + centerOffset;

               // Centre pieces shrink by .8 and side pieces by .7 per segment. From scale .8, the
               // last centre piece is about .8 × .8^9 ≈ .11.
               tailScale *= .8f;
               tailSideScale *= .7f;
               tails[i].scale = tailScale;
               tails[i].sideScale = tailSideScale;

               // The angle step grows by 1.1 per segment and is added to each segment's stored
               // angle. Lower segments therefore swing further, and they keep their angles from
               // frame to frame.
               tailRotationalVelocity *= 1.1f;
               tails[i].leftRotation += tailRotationalVelocity;
               tails[i].rightRotation += tailRotationalVelocity;
           }
       }

       /// <summary>
       /// For when he must jump
       /// </summary>
       private void jump()
       {
            // Launches upward at 25, starts the run through World.Start and clears the score box.
            // HandleInput calls it only while the player is on the ground.
            velocity.Y = -25f;
            World.Start = true;
            ScoreKeeper.Box = false;
       }

       /// <summary>
       /// For when the fish are found
       /// </summary>
       private void rumble()
       {
           // Sets both motors to full. HandleInput turns this into vibration and fades it by 10
           // per call, so it lasts ten calls.
           motor = new Vector2(100, 100);
       }


       /// <summary>
       /// Stop at ground
       /// </summary>
       private void checkGround()
       {
           // Reaching or passing World.Ground snaps the player onto it and stops motion on both
           // axes.
           if (position.Y >= World.Ground)
           {
               velocity = Vector2.Zero;
               position.Y = World.Ground;
           }
       }

       /// <summary>
       /// Stop at sides
       /// </summary>
       private void checkSides()
       {
           // The limits lie 50 beyond World.Sides, with X as the left edge and Y as the right.
           // Only position is clamped; velocity is kept.
           if(position.X <= World.Sides.X-50)
           {
               position.X = World.Sides.X-50f;

           }
           else if(position.X >= World.Sides.Y+50)
           {
               position.X = World.Sides.Y+50f;
           }
       }

       /// <summary>
       /// Update the bounding box
       /// </summary>
       private void updateBounds()
       {
            // Axis-aligned box centred on position, sized to s1 times the current scale, so the
            // pulse changes it. Z has no depth.
            box = new BoundingBox(new Vector3(position.X - s1.Width*scale/2, position.Y - s1.Height*scale/2, 0),
               new Vector3(position.X + s1.Width*scale/2, position.Y + s1.Height*scale/2, 0));
       }

       /// <summary>
       /// Draw him
       /// </summary>
       public void draw(SpriteBatch spriteBatch)
       {
           // The trailing layers sit one frame's velocity behind the body, at most 25 units away.
           // For example, velocity (0,-40) normalizes to (0,-1) and is scaled to 25, giving
           // followPos = position + (0,25).
           if (velocity.Length() <= 25f)
               followPos = position - velocity;
           
           else
           {
               Vector2 normvelocity = velocity;
               normvelocity.Normalize();
               normvelocity *= 25f;

               followPos = position - normvelocity;
           }

           // Every layer uses depth 0, so the order of these calls sets the stacking when the
           // batch draws in call order. s11 trails at the back, the middle layers sit on the body
           // with s9 at organScale, and s4, s3 and s2 trail on top.
           spriteBatch.Draw(s11, followPos,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s10, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s9, position,
                null, Color.White, rotation, center, organScale,
                flip, 0);

           spriteBatch.Draw(s8, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s7, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s6, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s5, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s1, position,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s4, followPos,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s3, followPos,
                null, Color.White, rotation, center, scale,
                flip, 0);

           spriteBatch.Draw(s2, followPos,
                null, Color.White, rotation, center, scale,
                flip, 0);



           // Each segment draws three pieces from its stored state. The side pieces are tinted
           // orchid at sideScale; the centre piece is white at scale and reuses the right angle.
           for (int i = 0; i < tails.Length; i++)
           {
               spriteBatch.Draw(tail, tails[i].leftPosition, null,
                       Color.MediumOrchid, tails[i].leftRotation, tailCenter,
                       tails[i].sideScale, flip, 0);

               spriteBatch.Draw(tail, tails[i].rightPosition, null,
                       Color.MediumOrchid, tails[i].rightRotation, tailCenter,
                       tails[i].sideScale, flip, 0);

               spriteBatch.Draw(tail, tails[i].centerPosition, null,
                       Color.White, tails[i].rightRotation, tailCenter,
                       tails[i].scale, flip, 0);
           }


       }

       /// <summary>
       /// He listens to player control and changes actions accordingly.
       /// </summary>
       public void HandleInput(InputState input, PlayerIndex? ControllingPlayer)
       {
           if (input == null)
               throw new ArgumentNullException("input");

           // Look up inputs for the active player profile.
           int playerIndex = (int)ControllingPlayer.Value;

           // ControllingPlayer must have a value, and its index selects that player's entries in
           // the InputState arrays.
           KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
           GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

           // Storing into the static controller makes these triggers the ones update reads.
           controller = gamePadState;

           // A counts when it is released after being held; the left mouse button counts on every
           // frame it is down.
           if (controller.IsButtonUp(Buttons.A) && previous.IsButtonDown(Buttons.A) ||
               mouse.LeftButton== ButtonState.Pressed)
           {
               // Acts only on the ground. With the score box up, it clears the box and asks World
               // to reset; otherwise it jumps.
               if (position.Y >= World.Ground)
               {
                   if (ScoreKeeper.Box)
                   {
                       ScoreKeeper.Box = false;
                       World.Reset = true;
                   }
                   else
                       jump();
               }
           }

           // A B release or a right mouse release calls ScoreKeeper.scoreposition.
           if( (controller.IsButtonUp(Buttons.B) && previous.IsButtonDown(Buttons.B)) ||
               (mouse.RightButton == ButtonState.Released && previousMouse.RightButton ==
               ButtonState.Pressed))
           {
               ScoreKeeper.scoreposition();
           }

           // Vibration uses motor/100 before the fade, so after rumble the motors run at 1.0, .9
           // and so on down to .1, then stop. The fade runs even when rumble is turned off.
           if (Settings.Rumble)
                GamePad.SetVibration((PlayerIndex) playerIndex,motor.X/100, motor.Y/100);
           motor.X -= 10;
           motor.Y -= 10;
           if (motor.X <= 0)
               motor.X = 0;
           if (motor.Y <= 0)
               motor.Y = 0;

           // Saved for the release checks on the next call.
           previous = controller;            
           ignoreInput = false;

       }

       public BoundingBox BoxBound { get { return box; } }
       public BoundingSphere SphereBound { get { return sphere; } }
       public Vector2 Position { get { return position; } set { position = value; } }
       public Vector2 Velocity { get { return velocity; } }
       /// <summary>
       /// True once trigger momentum exceeds .2 in either direction.
       /// </summary>
       public bool Thrusting { get { return Math.Abs(xmomentum) > .2f; } }
       public float Thrust { get { return xmomentum; } }
       public float Rotation { get { return rotation; } }
       /// <summary>
       /// These setters are static, so whatever feeds them changes input for every Norman.
       /// </summary>
       public static GamePadState Controller { set { controller = value; } }
       public static KeyboardState Keyboard { set { keyboard = value; } }
       public float MaxHeight { get { return maxHeight; } }
       public static MouseState Mouse { set { mouse = value; } }
       static bool ignoreInput = false;
       public static bool IgnoreInput { set { ignoreInput = value; } }
    }
}
