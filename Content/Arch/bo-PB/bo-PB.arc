bo-PB placeholder: 6 joints, 2 animations
6
2
1
1
Base



0
0
0
0
1


1
0
0
0
1


2
0
0
0
1


3
0
0
0
1


4
0
0
0
1


5
0
0
0
1

Idle



0
0
0
0
1


1
0
0
0
1


2
0
0
0
1


3
0
0
0
1


4
0
0
0
1


5
0
0
0
1

