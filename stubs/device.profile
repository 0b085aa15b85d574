# Device profile read by the Android stand-in (stubs/Android): the facts a real device would give.
# IXNOVO_DEVICE_PROFILE names another file of this form; paths in it are relative to the file.
manufacturer=Zebra Technologies
android_id=5f1c2a9e7b3d4c80
wifi.ssid="Magazzino"
wifi.bssid=a4:2b:b0:11:22:33
wifi.mac=02:00:00:00:00:00
wifi.rssi=-58
wifi.ip=10.20.30.41
density=2.75
# What the microphone hears when speech recognition listens.
speech=prelievo articolo
# The installed app's signing certificate (PEM).
certificate=app-cert.pem
