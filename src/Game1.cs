using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace QueenAttack
{
    public enum Nqueen {None, dark, light };
    
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Vector3 BoardPosition;
        float BoardSize;
        float boardSquareSize;
        
        int[,] board;

        Texture2D QueenTexture,QueenDarkTexture;

        Texture2D LightSquareTexture;

        Texture2D DarkSquareTexture;
        
        Texture2D reset;

        SpriteFont spriteFont;

        Rectangle resetButtonPosition;

        int currentStep = 0;
        
        int currentQueenNumber;
        bool touching;
        int currentQueen = 0;
        List<int[]> Queens;
        Nqueen[,] grid;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";

            SetPosition(Vector3.Zero);
           
            int size = 300;
            SetSize(size);

            graphics.PreferredBackBufferWidth = (size / 8) * 8;
            graphics.PreferredBackBufferHeight = (size / 8) * 9;
            
            graphics.ApplyChanges();
            Reset();

            ClearNumbers();


            TargetElapsedTime = TimeSpan.FromTicks(333333);
            InactiveSleepTime = TimeSpan.FromSeconds(1);
        }


        public void Reset()
        {
          
            currentQueenNumber = 1;

            // Always ensure to start from an empty board
            board = new int[9, 9];
            
            for (int r = 1; r < 9; r++)
                for (int c = 1; c < 9; c++)
                    board[r, c] = 0;
                    
            grid = new Nqueen[9, 9];
            
            for (int r = 1; r < 9; r++)
                for (int c = 1; c < 9; c++)
                    grid[r, c] = Nqueen.None;

            

            Queens = new List<int[]>();
             
        }

        private void InitBoard(){
            }
           
        
        

        public void PlaceQueen(int r, int c)
        {
            board[r, c] = 1;

            Queens.Add(new int[] { r, c });
        }

        public void SetSize(float size)
        {
            boardSquareSize = (int)(size / 8);
            BoardSize = (boardSquareSize * 6);

        }

        public void SetPosition(Vector3 Position)
        {
            BoardPosition = Position;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            Reset();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            QueenTexture = Content.Load<Texture2D>("queennew");
            QueenDarkTexture = Content.Load<Texture2D>("queensad1");
            LightSquareTexture = Content.Load<Texture2D>("DarkTexture");
            DarkSquareTexture = Content.Load<Texture2D>("LightTexture");
            reset = Content.Load<Texture2D>("rst");
            spriteFont = Content.Load<SpriteFont>("Calibri");

            resetButtonPosition = new Rectangle
                (spriteBatch.GraphicsDevice.Viewport.Width / 2 -
                 reset.Width / 2,
                 spriteBatch.GraphicsDevice.Viewport.Height - 30,
                 reset.Width, reset.Height);

          
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            
            // For Mobile devices, this logic will close the Game when the Back button is pressed
            // Exit() is obsolete on iOS
            #if !__IOS__ && !__TVOS__
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                {
                    Exit();
                }
                
            #endif

            TouchCollection touches = TouchPanel.GetState();

            if(!touching && touches.Count > 0 ) {
                touching = true;
                 TouchLocation firstTouch = touches.First();
                HandleBoardTouch(firstTouch);
                HandleResetTouch( firstTouch );
            
                }
            else if (touches.Count == 0){
                touching = false;
            }
        
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            DrawChessBoardBorder();
            DrawChessBoardBackground();
            DrawChessBoardQueens();

            DrawResetButton();
            spriteBatch.End();

            base.Draw(gameTime);
        }

        private void DrawChessBoardBorder()
        {
        }

        private void HandleResetTouch(TouchLocation touch)
        {


            if (resetButtonPosition.Contains
                 ((int)touch.Position.X,(int)touch.Position.Y))
            Reset();
        }

        private void DrawChessBoardBackground()
        {

            
            int count= 0;
            // For each column in the chessboard
            for(int r = 1;r<9;r++){
                // For each row in the column
                for(int c = 1;c<9;c++){
                    

                    // Draw a square with the appropriate background texture (use graphicsSquareAt to calculate the position)
                    count += 1;
                            
                    if(count%2==0)
                    spriteBatch.Draw(LightSquareTexture, graphicsSquareAt(r, c), Color.White);
                    else if( count%2==1)
                    spriteBatch.Draw(DarkSquareTexture, graphicsSquareAt(r, c), Color.White);

                }
                count +=1;
            }

        }

        private void DrawResetButton()
        {
            // If the board is NOT Empty (meaning some pieces are placed on the board),
            // Draw the Reset button texture
            if(currentQueenNumber > 8){
                spriteBatch.Draw(reset, resetButtonPosition, Color.White);
            }
            // Otherwise don't draw anything      
        }

        private bool checkpath(int row, int column){
            int k=column - 1;
            while(k >0){
                if(board[row,k]==1){
                    return false;
                }
                k =k-1;
            }
            k = column + 1;
            while(k<9){
                if(board[row,k]==1){
                    return false;
                }
                k = k+1;
            }
            k = row - 1;
            while(k>0){
                if(board[k,column]==1){
                    return false;
                }
                k = k - 1;
            }
            k = row + 1;
            while(k <9){
                if(board[k,column]==1){
                    return false;
                }
                k=k+1;
            }
            k = row - 1;
            int i = column - 1;
            while(k > 0 && i > 0){
                if(board[k,i]==1){
                    return false;
                }
                k = k-1;
                i = i-1;
            }
            k = row + 1;
            i = column + 1;
            while(k < 9 && i < 9){
                if(board[k,i]==1){
                    return false;
                }
                k = k+1;
                i = i+1;
            }
            k = row - 1;
            i = column + 1;
            while(k > 0 && i < 9){
                if(board[k,i]==1){
                    return false;
                }
                k = k-1;
                i = i+1;
            }
            k = row + 1;
            i = column - 1;
            while(k < 9 && i > 0){
                if(board[k,i]==1){
                    return false;
                }
                k = k+1;
                i = i-1;
            }
            return true;
        }

        private void DrawChessBoardQueens()
        {
            // For each column in the chessboard:
                
            for(int r = 1;r<9;r++){
                // For each row in the column:
                for(int c = 1;c<9;c++){

                    // Check if a Queen should be at current row/col
                          // Remember the 0 for no Queen here in our 2D array
                        // Remember the 1 for a Queen is here in our 2D array


                         if((board[r,c]== 1) && (grid[r,c] == Nqueen.None)){
                             if(checkpath(r,c)==false){
                                 grid[r,c] = Nqueen.dark;
                        
                                 spriteBatch.Draw(QueenDarkTexture, graphicsSquareAt(r,c), Color.White);
                            }
                            else{
                                  grid[r,c] = Nqueen.light;
                                  spriteBatch.Draw(QueenTexture, graphicsSquareAt(r,c), Color.White);}
                         }
                         else if((board[r,c]== 1) && (grid[r,c] != Nqueen.None)){
                            if(grid[r,c]== Nqueen.dark){
                                spriteBatch.Draw(QueenDarkTexture, graphicsSquareAt(r,c), Color.White);}
                            else{
                                spriteBatch.Draw(QueenTexture, graphicsSquareAt(r,c), Color.White);}
                         }
                         
                    // If yes, draw a Queen based on the texture choice 
                    // (use graphicsSquareAt to calculate the position)

                }
            }   
        }

        // Return a Rectangle object representing the position and size of a square in the chessboard
        private Rectangle graphicsSquareAt(int r, int c)
        {
            return new Rectangle( (int)(BoardPosition.X + boardSquareSize*(c-1)) ,
                                  (int)(BoardPosition.Y + boardSquareSize*(r-1)),
                                  (int)boardSquareSize,
                                  (int)boardSquareSize);
        }

        private void HandleBoardTouch(TouchLocation touch)
        {
            for (int c = 1; c < 9; c++)
                for (int r = 1; r < 9; r++)
                {
                    // What is the position and size of (r,c) in the chessboard?
                    Rectangle position = graphicsSquareAt(r, c);

                    // If (r,c) in the chessboard is NOT occupied by another Queen (meaning it should be empty) and
                    // if the touch position is inside the rectangle of (r,c) position in the chessboard

                  
                    if ((board[r, c] == 0) &&
                        (position.Contains((int)touch.Position.X, 
                                           (int)touch.Position.Y)))
                    {
                        if (currentQueenNumber < 9) {
                        currentQueenNumber += 1;
                        PlaceQueen(r, c);

                        }
                    }
                }
        }

        // step 1 evaluate each square, get count of threats
        // step 2 replace that square's qs with newly evaluated q
        
        private int EvaluateSquare(int r, int c){
            
            int i = 0;
            for(int rInc = -1; rInc <= 1; rInc++)
                for(int cInc = -1; cInc <= 1; cInc++)
                    if(rInc != 0 || cInc != 0)
                        i += Check(r, c, rInc, cInc);
            return i;
        }

        public void NextStep()
        {
            // step 1 evaluate each column, least conflicting r value
            // step 2 place Q at r (ignore row conflicts)

            int cColumn = currentQueen;

            ClearNumbers();


            board[Queens[cColumn][0], Queens[cColumn][1]] = 0;
            
            int minDanger = 10;
            int safestRow = -1;
            for(int r = 1; r < 9; r++){
                int eval = EvaluateSquare(r, cColumn+1);
                board[r,cColumn+1] = eval;

                if (minDanger > eval){
                    minDanger = eval;
                    safestRow = r;
                }
            }

            Queens[cColumn][1] = currentQueen+1;
            Queens[cColumn][0] = safestRow;

            board[Queens[cColumn][0], Queens[cColumn][1]] = 1;

            ++currentQueen;
            currentQueen %= 8;
        }
        public void ClearNumbers()
        {
            for(int row = 1; row < 9; row++)
                for(int col = 1; col < 9; col++)
                     board[row, col] = 0;
            foreach(int[] queen in Queens)
                board[queen[0], queen[1]] = 1;
        }
        
        private int Check(int row, int col, int rInc, int cInc){
            int r = row+rInc;
            int c = col+cInc;
            while(r > 0 && r < 9 && c > 0 && c < 9 && board[r, c]==0){
                r+=rInc;
                c+=cInc;
            }
            if(r > 0 && r < 9 && c > 0 && c < 9 && board[r, c] == 1)
                return 1;
            return 0;
        }
    }
}
